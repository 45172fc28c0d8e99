using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Item
{
	public Item(int pItemId, string pItemName, bool pVisibility, int pSubcategoryId, int pBrandId, int pPrice, int pGems, int pRequiredLevel, int pFeatureId, int pSexy, int pLively, int pRewardId, int pDlcId, string pMeta, string pTexMeta, string pColorMeta) { }
	public Item(int pItemId) { }
	public int brandId;
	public List<string> bundleUrls;
	public string colorMeta;
	public int dlcId;
	public int featureId;
	public int gems;
	public string iconUrl;
	public int itemId;
	public string itemName;
	public int lively;
	public List<string> md5Hashs;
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
