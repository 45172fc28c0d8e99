/*
 * Describes one closet category and, during construction, turns its comma-separated subcategory id
 * string into a list of ItemSubcategory objects found through ItemSubcategories.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemCategory
{
	public int categoryId;
	public string categoryName;
	public string categoryDescription;
	public List<ItemSubcategory> listOfSubcategories;
	public string iconSpriteName;
	public bool willZoom;

	public ItemCategory(int pCategoryId, string pCategoryName, string pCategoryDescription, string pIconSpriteName, string pListOfSubcategories, bool pWillZoom)
	{
		this.categoryId = pCategoryId;
		this.categoryName = pCategoryName;
		this.categoryDescription = pCategoryDescription;
		this.iconSpriteName = pIconSpriteName;
		this.willZoom = pWillZoom;
		
		this.listOfSubcategories = new List<ItemSubcategory>();
		
		// Each piece goes through int.Parse, so an empty or non-numeric string throws during
		// construction; an id with no matching subcategory adds a null entry.
		string[] subcategories = pListOfSubcategories.Split(new char[]{","[0]});
		
		foreach (string s in subcategories)
		{
			this.listOfSubcategories.Add( ItemSubcategories.getSubcategory(int.Parse(s)) );
		}
	}
}
