/*
 * Builds a horizontal strip of color swatches for one subcategory and scrolls it in steps.
 * SetSubcategory stores the subcategory and rebuilds: old children are destroyed, the panel
 * springs back to its start, and one HairColorItem prefab is spawned per owned item of that
 * subcategory, 61 units apart. xPos ends as the last swatch's x, which relativeItem uses to limit
 * scrolling.
 */
using UnityEngine;

public class HairColorScrollListManager : MonoBehaviour {

    private float xPos;

    public ItemSubcategory subcat;

	// Use this for initialization
	void Start () {
	}

    public void SetSubcategory(ItemSubcategory i)
    {
        this.subcat = i;
        LoadColors();
    }

    private void LoadColors()
    {
        Transform carHolder = this.transform;
        int carCount = carHolder.childCount; 
        for (int i = carCount - 1; i >= 0; i--)
        {
            Destroy(carHolder.GetChild(i).gameObject);
        }
    
        SpringPanel.Begin(this.gameObject, new Vector3(0, 0, -5), 5);
        // The first swatch sits at x -96 and each later one adds 61, so the third is at 26.
        xPos = -96;

        int z = 0;
        for (int i = 0; i < Globals.mainPlayer.owningItems.Count; i++)
        {
            Item child = Globals.mainPlayer.owningItems[i];
            if (child.subCategoryId == subcat.subcategoryid)
            {
                if (z > 0)
                {
                    xPos += 61;
                }
                GameObject obj = (GameObject)Instantiate(Resources.Load("HairColorItem"));
                obj.name = "HairColor" + (z + 1);
                obj.transform.parent = carHolder;
                obj.GetComponent<HairColorItem>().item = child;
                obj.GetComponent<HairColorItem>().sortOrder = z + 1;
                obj.transform.localPosition = new Vector3(xPos, 0, -1);
                obj.transform.localRotation = Quaternion.identity;
                obj.transform.localScale = new Vector3(1, 1, 1);
                z++;
            }
        }
    }

    public void goLeft()
    {
        Log.Debug("eft");
        relativeItem(-4);
    }

    public void goRight()
    {
        relativeItem(4);
    }

    public void relativeItem(int position)
    {
        // Shifts the target by position swatch widths; from x 0, goRight's step of 4 gives -(0 +
        // 244) = -244 before clamping.
        float newPos = -(-this.transform.localPosition.x + (61 * position));
        // Clamped between 0 (first swatch) and 96 - xPos; with xPos 148 that is -52, so the last
        // swatch stays in view. With fewer swatches than fit, both bounds are 0.
        newPos = Mathf.Max(Mathf.Min(-xPos+96, 0), Mathf.Min(newPos, 0));
        SpringPanel.Begin(this.gameObject, new Vector3(newPos, 0, -5), 5);
    }

}
