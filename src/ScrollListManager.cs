/*
 * Fills and orders a UIGrid on this object. addDynamic adds four ClothItem prefab instances with
 * sprites clothitem1 to clothitem4, copying rotation and scale from the object named
 * ClothReference. SortItems renames the children. Both ask the grid to reposition.
 */
using UnityEngine;

public class ScrollListManager : MonoBehaviour
{
	private UIGrid grid;

	private void Start()
	{
		grid = transform.GetComponent<UIGrid>();
	}

	private void addDynamic()
	{
		for (int i = 0; i < 4; i++)
		{
			GameObject clothItem = (GameObject)Object.Instantiate(Resources.Load("ClothItem"));
			clothItem.GetComponent<UISprite>().spriteName = "clothitem" + (i + 1);
			clothItem.transform.parent = transform;
			clothItem.transform.localRotation = GameObject.Find("ClothReference").transform.localRotation;
			clothItem.transform.localScale = GameObject.Find("ClothReference").transform.localScale;
		}
		// Makes the draggable panel recompute its clipping for the new children.
		transform.GetComponent<UIDraggablePanel>().repositionClipping = true;
		grid.repositionNow = true;
	}

	private void SortItems()
	{
		Transform[] children = transform.GetComponentsInChildren<Transform>();
		for (int i = 0; i < children.Length; i++)
		{
			// Index 0 is skipped because GetComponentsInChildren includes this object's own
			// Transform. Deeper descendants are included too, so they get renamed as well.
			if (i != 0)
			{
				children[i].gameObject.name = "TrainingItem" + i;
			}
		}
		grid.repositionNow = true;
	}

	private void Update()
	{
	}
}
