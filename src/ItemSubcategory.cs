/*
 * Plain record for one subcategory; subcatsToHide keeps the raw comma-separated id text as given,
 * without parsing or checking it.
 */
using UnityEngine;

public class ItemSubcategory
{
	public int subcategoryid;
	public string subcatsToHide;
	public string subcategoryName;
	public string subcategoryDescription;
	public bool shouldShowItemName;

	public ItemSubcategory(int pSubcategoryId, string pSubcategoryName, string pSubcategoryDescription, bool pShowItemName, string pHide)
	{
		this.subcategoryid = pSubcategoryId;
		this.subcategoryName = pSubcategoryName;
		this.subcategoryDescription = pSubcategoryDescription;
		this.shouldShowItemName = pShowItemName;
		this.subcatsToHide =  pHide;
	}
}
