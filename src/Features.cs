using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Loads, saves and looks up timed promotions held in the Features table.
/// </summary>
public class Features
{
	public Features()
	{
	}

	public static List<Feature> featuresList = new List<Feature>();

	/// <summary>
	/// Doubles the given quote so a value can sit inside a literal quoted with that character; null
	/// passes through.
	/// </summary>
	private static string EscapeSql(string value, string quote)
	{
		return value == null ? null : value.Replace(quote, quote + quote);
	}

	/// <summary>
	/// Does nothing until the database is open; otherwise each promotion is written by featureId.
	/// </summary>
	public static void Save()
	{
		if (!DatabaseManager.SharedManager.IsInitialized)
		{
			return;
		}
		foreach (Feature current in Features.featuresList)
		{
			DatabaseManager sharedManager = DatabaseManager.SharedManager;
			string text = "SELECT * FROM Features WHERE featureId = '" + current.featureId + "'";
			List<string> list = new List<string>();
			// featureName is quoted with double quotes and escaped for them, while the other text
			// fields use single quotes.
			list.Add(string.Concat(new object[]
			{
				"UPDATE Features SET   featureName = \"",
				Features.EscapeSql(current.featureName, "\""),
				"\" ,featureType = '",
				new string[] { "item", "shop", "subcategories", "shopsubcat", "iap" }[(int)current.featureType],
				"' ,coins = ",
				current.coins,
				" ,gems = ",
				current.gems,
				" ,discount = ",
				current.discount,
				" ,period = '",
				Features.EscapeSql(current.period, "'"),
				"' ,itemIds = '",
				Features.intListToString(current.itemIds),
				"' ,shopIds = '",
				Features.intListToString(current.shopIds),
				"' ,subcategoryIds = '",
				Features.intListToString(current.subcategoryIds),
				"' ,iapPackageIds = '",
				Features.EscapeSql(Features.stringListToString(current.iapPackageIds), "'"),
				"' WHERE featureId = ",
				current.featureId
			}));
			List<string> updateStatements = list;
			list = new List<string>();
			list.Add(string.Concat(new object[]
			{
				"INSERT INTO Features (featureId, featureName, featureType, coins, gems, discount, period, itemIds, shopIds, subcategoryIds, iapPackageIds) VALUES (",
				current.featureId,
				" , \"",
				Features.EscapeSql(current.featureName, "\""),
				"\" , '",
				new string[] { "item", "shop", "subcategories", "shopsubcat", "iap" }[(int)current.featureType],
				"' , ",
				current.coins,
				" , ",
				current.gems,
				" , ",
				current.discount,
				" , '",
				Features.EscapeSql(current.period, "'"),
				"' , '",
				Features.intListToString(current.itemIds),
				"' , '",
				Features.intListToString(current.shopIds),
				"' , '",
				Features.intListToString(current.subcategoryIds),
				"' , '",
				Features.EscapeSql(Features.stringListToString(current.iapPackageIds), "'"),
				"')"
			}));
			// The SELECT decides whether the UPDATE or the INSERT list runs for this row.
			sharedManager.UpdateOrInsert(text, updateStatements, list);
		}
	}

	public static void Load()
	{
		Features.featuresList.Clear();
		SQLiteQuery sQLiteQuery = new SQLiteQuery(DatabaseManager.SharedManager.db, "SELECT * FROM Features");
		while (sQLiteQuery.Step())
		{
			Features.featuresList.Add(new Feature(sQLiteQuery.GetInteger("featureId"), sQLiteQuery.GetString("featureName"), sQLiteQuery.GetString("featureType"), sQLiteQuery.GetInteger("coins"), sQLiteQuery.GetInteger("gems"), sQLiteQuery.GetInteger("discount"), sQLiteQuery.GetString("period"), Features.stringToIntList(sQLiteQuery.GetString("itemIds")), Features.stringToIntList(sQLiteQuery.GetString("shopIds")), Features.stringToIntList(sQLiteQuery.GetString("subcategoryIds")), Features.stringToStringList(sQLiteQuery.GetString("iapPackageIds"))));
		}
		Log.Warning("Feature List Count: " + Features.featuresList.Count);
		sQLiteQuery.Release();
	}

	/// <summary>
	/// Joins ids with commas, e.g. [3, 7] gives "3,7"; an empty list gives an empty string.
	/// </summary>
	public static string intListToString(List<int> list)
	{
		string text = string.Empty;
		foreach (int current in list)
		{
			if (!text.Equals(string.Empty))
			{
				text += ",";
			}
			text = text + string.Empty + current;
		}
		return text;
	}

	/// <summary>
	/// Null or empty input yields an empty list; a piece that fails to parse is logged and skipped,
	/// so "3,x,7" gives [3, 7].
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
			string[] array = st.Split(new char[]
			{
				','
			});
			foreach (string text in array)
			{
				try
				{
					list.Add(int.Parse(text));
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
		string text = string.Empty;
		foreach (string current in list)
		{
			if (!text.Equals(string.Empty))
			{
				text += ",";
			}
			text += current;
		}
		return text;
	}

	/// <summary>
	/// Splits on commas with no trimming, so spaces around names stay part of each entry.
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
			string[] array = st.Split(new char[]
			{
				','
			});
			foreach (string text in array)
			{
				try
				{
					list.Add(text);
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
	/// Only running promotions are returned, so an existing but expired id yields null.
	/// </summary>
	public static Feature GetFeature(int id)
	{
		foreach (Feature current in Features.featuresList)
		{
			if (!current.isRunning())
			{
				continue;
			}
			if (current.featureId == id)
			{
				return current;
			}
		}
		return null;
	}

	public static Feature GetFeatureOfShop(Shop shop)
	{
		foreach (Feature current in Features.featuresList)
		{
			if (!current.isRunning())
			{
				continue;
			}
			if (!current.featureType.Equals(Feature.FEATURETYPE.SHOP))
			{
				continue;
			}
			// Only the first running SHOP promotion listing this shop is returned, in list order.
			if (current.shopIds != null && !current.shopIds.Equals(string.Empty) && current.shopIds.Contains(shop.shopId))
			{
				return current;
			}
		}
		return null;
	}

	public static Feature GetFeatureOfShopCat(Shop shop, ItemSubcategory subcat)
	{
		foreach (Feature current in Features.featuresList)
		{
			if (!current.isRunning())
			{
				continue;
			}
			if (!current.featureType.Equals(Feature.FEATURETYPE.SHOPSUBCAT))
			{
				continue;
			}
			if (current.shopIds.Contains(shop.shopId) && current.subcategoryIds.Contains(subcat.subcategoryid))
			{
				return current;
			}
		}
		return null;
	}

	/// <summary>
	/// Any promotion type matches here; an item id hit is checked before a subcategory hit, and the
	/// first running promotion wins.
	/// </summary>
	public static Feature GetFeatureOfItem(Item item)
	{
		foreach (Feature current in Features.featuresList)
		{
			if (!current.isRunning())
			{
				continue;
			}
			if (current.itemIds.Contains(item.itemId))
			{
				return current;
			}
			if (current.subcategoryIds.Contains(item.subCategoryId))
			{
				return current;
			}
		}
		return null;
	}

	public static Feature GetFeatureOfIAPPackageId(string packageId)
	{
		foreach (Feature current in Features.featuresList)
		{
			if (!current.isRunning())
			{
				continue;
			}
			if (!current.featureType.Equals(Feature.FEATURETYPE.IAP))
			{
				continue;
			}
			if (current.iapPackageIds.Contains(packageId))
			{
				return current;
			}
		}
		return null;
	}
}
