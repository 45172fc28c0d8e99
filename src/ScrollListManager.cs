using UnityEngine;

public class ScrollListManager : MonoBehaviour
{
	private UIGrid grid;

	private void Start()
	{
		grid = base.transform.GetComponent<UIGrid>();
	}

	private void addDynamic()
	{
		for (int i = 0; i < 4; i++)
		{
			GameObject gameObject = (GameObject)Object.Instantiate(Resources.Load("ClothItem") as GameObject);
			gameObject.GetComponent<UISprite>().spriteName = "clothitem" + (i + 1);
			gameObject.transform.parent = base.transform;
			// Each new item copies rotation and scale from the object named "ClothReference",
			// which must exist in the scene.
			gameObject.transform.localRotation = GameObject.Find("ClothReference").transform.localRotation;
			gameObject.transform.localScale = GameObject.Find("ClothReference").transform.localScale;
		}
		base.transform.GetComponent<UIDraggablePanel>().repositionClipping = true;
		// Asks the grid to lay out the new children on its next update.
		grid.repositionNow = true;
	}

	private void SortItems()
	{
		Transform[] componentsInChildren = base.transform.GetComponentsInChildren<Transform>();
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			// Index 0 is this object's own transform, which keeps its name.
			if (i != 0)
			{
				componentsInChildren[i].gameObject.name = "TrainingItem" + i;
			}
		}
		grid.repositionNow = true;
	}

	private void Update()
	{
	}
}
