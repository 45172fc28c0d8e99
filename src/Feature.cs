/*
 * Holds one time-limited promotion: its coin, gem and discount values, the ids of the items,
 * shops, subcategories or in-app packages it covers, and a period string of two dates joined by
 * '|'. The constructor turns the stored type word into FEATURETYPE. isRunning,
 * CalculateRemainSeconds, StartDate and EndDate re-parse period on every call, so period must keep
 * the 'start|end' shape.
 */
using System;
using System.Collections.Generic;

public class Feature
{
	public int featureId;

	public string featureName;

	public Feature.FEATURETYPE featureType;

	public int coins;

	public int gems;

	public int discount;

	public string period;

	public List<int> itemIds;

	public List<int> shopIds;

	public List<int> subcategoryIds;

	public List<string> iapPackageIds;

	/// <summary>
	/// Only the words item, shop, subcategories, iap and shopsubcat are matched, case-sensitively;
	/// any other word leaves featureType at its default, ITEM.
	/// </summary>
	public Feature(int pFeatureId, string pFeatureName, string pType, int pCoins, int pGems, int pDiscount, string pPeriod, List<int> pItemIds, List<int> pShopIds, List<int> pSubcategoryIds)
	{
		this.featureId = pFeatureId;
		this.featureName = pFeatureName;
		if (pType.Equals("item"))
		{
			this.featureType = Feature.FEATURETYPE.ITEM;
		}
		else if (pType.Equals("shop"))
		{
			this.featureType = Feature.FEATURETYPE.SHOP;
		}
		else if (pType.Equals("subcategories"))
		{
			this.featureType = Feature.FEATURETYPE.SUBCATEGORY;
		}
		else if (pType.Equals("iap"))
		{
			this.featureType = Feature.FEATURETYPE.IAP;
		}
		else if (pType.Equals("shopsubcat"))
		{
			this.featureType = Feature.FEATURETYPE.SHOPSUBCAT;
		}
		this.coins = pCoins;
		this.gems = pGems;
		this.discount = pDiscount;
		this.period = pPeriod;
		this.itemIds = pItemIds;
		this.shopIds = pShopIds;
		this.subcategoryIds = pSubcategoryIds;
	}

	/// <summary>
	/// Sets the shared fields through the ten-argument constructor first, then the package ids;
	/// with that constructor alone iapPackageIds stays null.
	/// </summary>
	public Feature(int pFeatureId, string pFeatureName, string pType, int pCoins, int pGems, int pDiscount, string pPeriod, List<int> pItemIds, List<int> pShopIds, List<int> pSubcategoryIds, List<string> pIAPPackageIds) : this(pFeatureId, pFeatureName, pType, pCoins, pGems, pDiscount, pPeriod, pItemIds, pShopIds, pSubcategoryIds)
	{
		this.iapPackageIds = pIAPPackageIds;
	}

	/// <summary>
	/// Reads each date as year-month-day at midnight and compares both with the current UTC time.
	/// The whole-second casts mean a feature counts as running only after a full second has passed
	/// since the start and while a full second remains before the end, so the end day itself is
	/// excluded.
	/// </summary>
	public bool isRunning()
	{
		string[] dates = this.period.Split('|');
		string[] start = dates[0].Split('-');
		string[] end = dates[1].Split('-');
		DateTime startDate = new DateTime(int.Parse(start[0]), int.Parse(start[1]), int.Parse(start[2]), 0, 0, 0);
		DateTime endDate = new DateTime(int.Parse(end[0]), int.Parse(end[1]), int.Parse(end[2]), 0, 0, 0);
		DateTime utcNow = DateTime.UtcNow;
		TimeSpan sinceStart = utcNow - startDate;
		TimeSpan untilEnd = endDate - utcNow;
		return (int)sinceStart.TotalSeconds > 0 && (int)untilEnd.TotalSeconds > 0;
	}

	public TimeSpan CalculateRemainSeconds()
	{
		string[] dates = this.period.Split('|');
		DateTime endDate = Convert.ToDateTime(dates[1]);
		DateTime utcNow = DateTime.UtcNow;
		return endDate - utcNow;
	}

	public DateTime StartDate
	{
		get
		{
			string[] dates = this.period.Split('|');
			return Convert.ToDateTime(dates[0]);
		}
	}

	public DateTime EndDate
	{
		get
		{
			string[] dates = this.period.Split('|');
			return Convert.ToDateTime(dates[1]);
		}
	}

	public enum FEATURETYPE
	{
		ITEM,
		SHOP,
		SUBCATEGORY,
		SHOPSUBCAT,
		IAP
	}
}
