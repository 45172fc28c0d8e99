/*
 * A catalogue item held as plain public fields. The long constructor sets every stored field in
 * the order InitialItemsList passes them, and the id-only one sets itemId alone. Under both
 * constructors bundleUrls and md5Hashs start as empty lists, and neither constructor sets iconUrl
 * or textureUrl.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Item
{
	public Item(int pItemId, string pItemName, bool pVisibility, int pSubcategoryId, int pBrandId, int pPrice, int pGems, int pRequiredLevel, int pFeatureId, int pSexy, int pLively, int pRewardId, int pDlcId, string pMeta, string pTexMeta, string pColorMeta)
	{
		itemId = pItemId;
		itemName = pItemName;
		visibility = pVisibility;
		subCategoryId = pSubcategoryId;
		brandId = pBrandId;
		price = pPrice;
		gems = pGems;
		requiredLevel = pRequiredLevel;
		featureId = pFeatureId;
		sexy = pSexy;
		lively = pLively;
		// InitialItemsList passes -1 here for every item it builds.
		rewardId = pRewardId;
		dlcId = pDlcId;
		meta = pMeta;
		texMeta = pTexMeta;
		colorMeta = pColorMeta;
	}

	/// <summary>
	/// Only the id; DLCConfig fills the other fields from the server data.
	/// </summary>
	public Item(int pItemId)
	{
		itemId = pItemId;
	}

	public int brandId;
	public List<string> bundleUrls = new List<string>();
	public string colorMeta;
	public int dlcId;
	public int featureId;
	public int gems;
	public string iconUrl;
	public int itemId;
	public string itemName;
	public int lively;
	public List<string> md5Hashs = new List<string>();
	public string meta;
	public int price;
	public int requiredLevel;
	public int rewardId;
	public int sexy;
	public int subCategoryId;
	public string texMeta;
	public string textureUrl;
	public bool visibility;
}
