/*
 * Keeps a static in-memory list of promotions, loads it from the Features table and saves it back,
 * and finds the promotion that applies to a shop, shop subcategory, item or in-app package. The
 * lookups only scan featuresList, so Load must run before them. Id lists are stored as
 * comma-joined text, and the list helpers convert them in both directions. Each lookup skips
 * features whose period is not current and returns the first match in list order, or null.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class Features
{
	public Features()
	{
	}

	public static List<Feature> featuresList = new List<Feature>();

	/// <summary>
	/// Doubles every occurrence of the given quote character so the value can sit inside that quote
	/// in a SQL literal, for example it's becomes it''s.
	/// </summary>
	private static string EscapeSql(string value, string quote)
	{
		return value == null ? null : value.Replace(quote, quote + quote);
	}

	public static void Save()
	{
		// Nothing is written until the database is ready, and the in-memory list is left
		// unchanged.
		if (!DatabaseManager.SharedManager.IsInitialized)
		{
			return;
		}
		foreach (Feature feature in Features.featuresList)
		{
			string selectStatement = "SELECT * FROM Features WHERE featureId = '" + feature.featureId + "'";
			// The name is placed in double quotes and the other text fields in single quotes, so
			// each is escaped with its own quote character; the id lists are joined numbers and
			// are not escaped.
			List<string> updateStatements = new List<string>();
			// The type words are indexed by the enum value, so their order must follow
			// FEATURETYPE's declaration order: SUBCATEGORY (2) maps to subcategories and
			// SHOPSUBCAT (3) to shopsubcat, the same words the Feature constructor parses.
			updateStatements.Add(string.Concat(new object[]
			{
				"UPDATE Features SET   featureName = \"",
				Features.EscapeSql(feature.featureName, "\""),
				"\" ,featureType = '",
				new string[] { "item", "shop", "subcategories", "shopsubcat", "iap" }[(int)feature.featureType],
				"' ,coins = ",
				feature.coins,
				" ,gems = ",
				feature.gems,
				" ,discount = ",
				feature.discount,
				" ,period = '",
				Features.EscapeSql(feature.period, "'"),
				"' ,itemIds = '",
				Features.intListToString(feature.itemIds),
				"' ,shopIds = '",
				Features.intListToString(feature.shopIds),
				"' ,subcategoryIds = '",
				Features.intListToString(feature.subcategoryIds),
				"' ,iapPackageIds = '",
				Features.EscapeSql(Features.stringListToString(feature.iapPackageIds), "'"),
				"' WHERE featureId = ",
				feature.featureId
			}));
			List<string> insertStatements = new List<string>();
			insertStatements.Add(string.Concat(new object[]
			{
				"INSERT INTO Features (featureId, featureName, featureType, coins, gems, discount, period, itemIds, shopIds, subcategoryIds, iapPackageIds) VALUES (",
				feature.featureId,
				" , \"",
				Features.EscapeSql(feature.featureName, "\""),
				"\" , '",
				new string[] { "item", "shop", "subcategories", "shopsubcat", "iap" }[(int)feature.featureType],
				"' , ",
				feature.coins,
				" , ",
				feature.gems,
				" , ",
				feature.discount,
				" , '",
				Features.EscapeSql(feature.period, "'"),
				"' , '",
				Features.intListToString(feature.itemIds),
				"' , '",
				Features.intListToString(feature.shopIds),
				"' , '",
				Features.intListToString(feature.subcategoryIds),
				"' , '",
				Features.EscapeSql(Features.stringListToString(feature.iapPackageIds), "'"),
				"')"
			}));
			DatabaseManager.SharedManager.UpdateOrInsert(selectStatement, updateStatements, insertStatements);
		}
	}

	public static void Load()
	{
		// Clearing first makes a repeated Load replace the list instead of appending duplicates.
		Features.featuresList.Clear();
		SQLiteQuery query = new SQLiteQuery(DatabaseManager.SharedManager.db, "SELECT * FROM Features");
		while (query.Step())
		{
			Features.featuresList.Add(new Feature(query.GetInteger("featureId"), query.GetString("featureName"), query.GetString("featureType"), query.GetInteger("coins"), query.GetInteger("gems"), query.GetInteger("discount"), query.GetString("period"), Features.stringToIntList(query.GetString("itemIds")), Features.stringToIntList(query.GetString("shopIds")), Features.stringToIntList(query.GetString("subcategoryIds")), Features.stringToStringList(query.GetString("iapPackageIds"))));
		}
		Log.Warning("Feature List Count: " + Features.featuresList.Count);
		query.Release();
	}

	/// <summary>
	/// Joins with commas and no spaces, so [3, 7, 12] gives "3,7,12"; an empty list gives an empty
	/// string, which stringToIntList reads back as an empty list.
	/// </summary>
	public static string intListToString(List<int> list)
	{
		string joined = string.Empty;
		foreach (int id in list)
		{
			if (!joined.Equals(string.Empty))
			{
				joined += ",";
			}
			joined = joined + string.Empty + id;
		}
		return joined;
	}

	/// <summary>
	/// A null or empty column gives an empty list; a part that fails to parse is logged and
	/// dropped, so "3,x,5" yields [3, 5].
	/// </summary>
	public static List<int> stringToIntList(string st)
	{
		List<int> list = new List<int>();
		if (st == null)
		{
			return list;
		}
		if (!st.Equals(string.Empty))
		{
			foreach (string part in st.Split(','))
			{
				try
				{
					list.Add(int.Parse(part));
				}
				catch (Exception exception)
				{
					Log.Warning(exception);
				}
			}
		}
		return list;
	}

	public static string stringListToString(List<string> list)
	{
		string joined = string.Empty;
		foreach (string entry in list)
		{
			if (!joined.Equals(string.Empty))
			{
				joined += ",";
			}
			joined += entry;
		}
		return joined;
	}

	/// <summary>
	/// Parts are not trimmed and empty parts are kept, so "a,,b" yields three entries.
	/// </summary>
	public static List<string> stringToStringList(string st)
	{
		List<string> list = new List<string>();
		if (st == null)
		{
			return list;
		}
		if (!st.Equals(string.Empty))
		{
			foreach (string part in st.Split(','))
			{
				try
				{
					list.Add(part);
				}
				catch (Exception exception)
				{
					Log.Exception(exception);
				}
			}
		}
		return list;
	}

	/// <summary>
	/// A feature whose period is not current is skipped even when its id matches, so an expired id
	/// returns null.
	/// </summary>
	public static Feature GetFeature(int id)
	{
		foreach (Feature feature in Features.featuresList)
		{
			if (!feature.isRunning())
			{
				continue;
			}
			if (feature.featureId == id)
			{
				return feature;
			}
		}
		return null;
	}

	public static Feature GetFeatureOfShop(Shop shop)
	{
		foreach (Feature feature in Features.featuresList)
		{
			if (!feature.isRunning())
			{
				continue;
			}
			if (!feature.featureType.Equals(Feature.FEATURETYPE.SHOP))
			{
				continue;
			}
			if (feature.shopIds != null && !feature.shopIds.Equals(string.Empty) && feature.shopIds.Contains(shop.shopId))
			{
				return feature;
			}
		}
		return null;
	}

	/// <summary>
	/// The shop id and the subcategory id must both be listed in the same SHOPSUBCAT feature.
	/// </summary>
	public static Feature GetFeatureOfShopCat(Shop shop, ItemSubcategory subcat)
	{
		foreach (Feature feature in Features.featuresList)
		{
			if (!feature.isRunning())
			{
				continue;
			}
			if (!feature.featureType.Equals(Feature.FEATURETYPE.SHOPSUBCAT))
			{
				continue;
			}
			if (feature.shopIds.Contains(shop.shopId) && feature.subcategoryIds.Contains(subcat.subcategoryid))
			{
				return feature;
			}
		}
		return null;
	}

	/// <summary>
	/// No type is checked here. Any running feature that lists the item's id or its subcategory id
	/// matches, and the first one in list order wins.
	/// </summary>
	public static Feature GetFeatureOfItem(Item item)
	{
		foreach (Feature feature in Features.featuresList)
		{
			if (!feature.isRunning())
			{
				continue;
			}
			if (feature.itemIds.Contains(item.itemId))
			{
				return feature;
			}
			if (feature.subcategoryIds.Contains(item.subCategoryId))
			{
				return feature;
			}
		}
		return null;
	}

	public static Feature GetFeatureOfIAPPackageId(string packageId)
	{
		foreach (Feature feature in Features.featuresList)
		{
			if (!feature.isRunning())
			{
				continue;
			}
			if (!feature.featureType.Equals(Feature.FEATURETYPE.IAP))
			{
				continue;
			}
			if (feature.iapPackageIds.Contains(packageId))
			{
				return feature;
			}
		}
		return null;
	}
}
