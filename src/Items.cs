/*
 * Holds the loaded item catalogue in allItems and offers lookups, persistence and list helpers
 * over it. Load fills allItems from the Items table and Save writes it back. The lookups,
 * ItemConflicts expansion and icon loading all read that list, so they find nothing until Load has
 * run. Items whose meta is "Null" are per-subcategory placeholders: getNoneItemOfSubcategory finds
 * them and getRandomItemOfSubcategory skips them.
 */
using System;
using System.Text;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using Ionic.Zlib;

 public class Items
{
	public static List<Item> allItems = new List<Item>();
	public static List<Item> initialItemsList = InitialItemsList.initialItemsList;
	
	/// <summary>
	/// Builds and logs one multi-row INSERT for ItemPackages covering HAT items with requiredLevel
	/// 4 or more. Package ids start at 223 and rise by one per row. A hat with a "_b" prefab gets a
	/// second row, so two such hats use ids 223 to 226.
	/// </summary>
	public static void AllQuery()
	{
		int id = 223;

		string query = "INSERT INTO ItemPackages (itemPackageId, type, itemId, platform, hashValue, url) VALUES";
		foreach(Item item in allItems)
		{
			if(!(item.requiredLevel>=4 && item.subCategoryId == (int)ItemSubcategories.Id.HAT))
				continue;

				// If the query still equals the bare header, no row has been added yet, so the
				// comma goes only before the second and later rows.
				if(!query.Equals("INSERT INTO ItemPackages (itemPackageId, type, itemId, platform, hashValue, url) VALUES"))
					query += ",";

				Log.Debug("item id?" + item.itemId);

				query += 	"("+id+" ,'item' , "+item.itemId+" , 'android' , '"+ ((TextAsset)Resources.Load("ATemp/" + item.meta)).text +"' , 'https://assets.example/DLCs/1.0/android/"+item.meta+".dlc')";
				id++;

				if(Resources.Load("CharacterAssets/Parts/HAT/" + item.meta + "_b") as GameObject!=null)
				{
				query += 	",("+id+" ,'item' , "+item.itemId+" , 'android' , '"+ ((TextAsset)Resources.Load("ATemp/" + item.meta)).text +"' , 'https://assets.example/DLCs/1.0/android/"+item.meta+"_b.dlc')";
				id++;
				}
			


		}
		Log.Warning("the Query:" +query);
	}

	public static void DebQuery()
	{
		string query = string.Empty;
		
		foreach(Item item in allItems)
		{
			if(item.requiredLevel>=4)
				query += item.itemId + " | " + item.meta +  " | " + item.texMeta + "\n";

		}
		Log.Warning("the Query:" +query);
	}
	
	/// <summary>
	/// Doubles single quotes, so It's becomes It''s inside a quoted literal; null passes through
	/// and concatenates as an empty '' value.
	/// </summary>
	private static string EscapeSql(string s)
	{
		return s == null ? null : s.Replace("'", "''");
	}
	
	/// <summary>
	/// Visibility is written as True or False, and charisma as one text "sexy,lively", for example
	/// "3,5"; Load parses both back the same way.
	/// </summary>
	public static void Save()
	{
		if(!DatabaseManager.SharedManager.IsInitialized)
			return;
		

		foreach(Item i in allItems)
		{
			DatabaseManager.SharedManager.UpdateOrInsert(	"SELECT * FROM Items WHERE itemId = '" + i.itemId +"'", 
			                                             	new List<string>{"UPDATE Items SET " + 
					                                             " itemName = '"+ EscapeSql(i.itemName) +"' " +
																 ",visibility = '"+ i.visibility.ToString() +"' " +
																 ",subcategoryId = "+ i.subCategoryId +" " +
																 ",brandId = "+ i.brandId +" " +
																 ",price = "+ i.price +" " +
																 ",gems = "+ i.gems +" " +
																 ",requiredLevel = "+ i.requiredLevel +" " +
																 ",featureId = "+ i.featureId +" " +
																 ",charisma = '"+ i.sexy + "," + i.lively +"' " +
																 ",rewardId = "+ i.rewardId +" " +
																 ",dlcId = "+ i.dlcId +" " +
																 ",meta = '"+ EscapeSql(i.meta) +"' " +
																 ",texMeta = '"+ EscapeSql(i.texMeta) +"' " +
															     ",colorMeta = '"+ EscapeSql(i.colorMeta) +"' " +
			                                             	 	"WHERE itemId = "+i.itemId},new List<string>{"INSERT INTO Items  (itemId, itemName, visibility, subcategoryId, brandId, price, gems, requiredLevel, featureId, charisma, rewardId, dlcId, meta, texMeta, colorMeta) VALUES("+ i.itemId +" ,'"+ EscapeSql(i.itemName) +"' , '"+ i.visibility.ToString() +"' , "+ i.subCategoryId +" , "+ i.brandId +" , "+ i.price +" , "+ i.gems +" , "+ i.requiredLevel +" ," + i.featureId +" , '"+ i.sexy + "," + i.lively +"' , " + i.rewardId +" , "+ i.dlcId +" , '"+ EscapeSql(i.meta) +"' , '"+ EscapeSql(i.texMeta) +"' , '"+ EscapeSql(i.colorMeta) +"')"});
		}
	}
	/// <summary>
	/// A charisma value without a comma makes xy[1] throw, and a non-numeric part makes int.Parse
	/// throw; either stops the load partway.
	/// </summary>
	public static void Load()
	{
		allItems.Clear();
		
		SQLiteQuery q;
		
		string query = "SELECT * FROM Items";
		q = new SQLiteQuery(DatabaseManager.SharedManager.db, query);
		while(q.Step())
		{
			string[] xy= q.GetString("charisma").Split(new char[]{","[0]});
			allItems.Add(	new Item (q.GetInteger("itemId"),
			                          q.GetString("itemName"),
			                          bool.Parse(q.GetString("visibility")),
			                          q.GetInteger("subcategoryId"),
			                          q.GetInteger("brandId"),
			                          q.GetInteger("price"),
			                          q.GetInteger("gems"),
			                          q.GetInteger("requiredLevel"),
			                          q.GetInteger("featureId"),
			                          int.Parse(xy[0]),
			                          int.Parse(xy[1]),
			                          q.GetInteger("rewardId"),
			                          q.GetInteger("dlcId"),
			                          q.GetString("meta"),
			                          q.GetString("texMeta"),
			                          q.GetString("colorMeta")));
		}
		q.Release();
	}
	
	public static Item getItem(int itemId)
	{
		foreach(Item item in Items.allItems)
		{
			if (item.itemId == itemId)
				return item;
		}
		return null;
	}

	/// <summary>
	/// Returns null for a missing player but an empty list when the player owns nothing in the
	/// subcategory.
	/// </summary>
	public static List<Item> getPurchasedItemsFromSubcategory(int subcatId,Player p)
	{

		if(p == null)
			return null;


		List<Item> items= new List<Item>();
		foreach(Item i in p.owningItems)
		{
			if (i.subCategoryId == subcatId)
				items.Add(i);
		}
		
		
	
		
		return items;
	}

	public static List<Item> getItemsFromSubcategory(int subcatId)
	{

		
		List<Item> items= new List<Item>();
		foreach(Item item in Items.allItems)
		{
			if (item.subCategoryId == subcatId)
				items.Add(item);
		}
		
		
		
		return items;
	}
	
	/// <summary>
	/// Random.Range with int bounds excludes the upper bound, so 3 candidates give index 0, 1 or 2.
	/// Returns null when the subcategory has only placeholders or no items.
	/// </summary>
	public static Item getRandomItemOfSubcategory(int subcatId)
	{
		
		List<Item> candidates= new List<Item>();
		foreach(Item item in Items.allItems)
		{
			if (item.subCategoryId == subcatId && !isNoneItem(item))
				candidates.Add(item);
		}

		if(candidates.Count > 0)
			return candidates[UnityEngine.Random.Range(0,candidates.Count)];
		

		return null;
	}

	public static Item getNoneItemOfSubcategory(int subcatId)
	{
		foreach(Item item in Items.allItems)
		{
			if (item.subCategoryId == subcatId && item.meta.Equals("Null"))
				return item;
		}
		return null;
	}
	

	public static bool requireDLC(Item i)
	{
		List<Item> list = new List<Item>();
		list.Add(i);
		return requireDLC(list);
	}
	/// <summary>
	/// Returns true for a null list, a null item, or any item whose dlcId exceeds
	/// Globals.currentDLCVersion. With version 2, an item at dlcId 3 returns true at once; an empty
	/// list returns false.
	/// </summary>
	public static bool requireDLC(List<Item> list)
	{

		if(list != null)
		foreach (Item i in list)
		{
		if(i != null)
		{
				if (i.dlcId > Globals.currentDLCVersion)
					{
						Log.Debug("Item_requireDLC_i.dlcId: "+i.dlcId);
						Log.Debug("Item_requireDLC_Globals.currentDLCVersion: "+Globals.currentDLCVersion);

						return true;
					}
		}
		else
			return true;
		}
		else
			return true;
		return false;
	}
	
	/// <summary>
	/// Items 5, 12 and 40 give "5,12,40"; an empty list gives an empty string, which
	/// stringToItemList reads back as an empty list.
	/// </summary>
	public static string itemListToString(List<Item> list)
	{
		string resultString = string.Empty;
		
		foreach(Item item in list)
		{
			if (!resultString.Equals(string.Empty))
				resultString += ",";
			
			resultString += string.Empty + item.itemId;
		}
		
		return resultString;
	}

	/// <summary>
	/// Ids not found in allItems are dropped silently, but a non-numeric piece makes int.Parse
	/// throw out of the method, since that call sits outside the try.
	/// </summary>
	public static List<Item> stringToItemList(string st)
	{
		List<Item> newList = new List<Item>();
		
		if(st!=null && !st.Equals(string.Empty))
		{
			string[] ids = st.Split(new char[]{","[0]});


			foreach(string id in ids)
			{
				Item i = getItem(int.Parse(id));
				if(i == null)
					continue;
				try{
					newList.Add(i);
				}
				catch(Exception e)
				{
					Log.Exception( e);
				}


			}
		}
		
		
		return newList;
	}
	
	/// <summary>
	/// x sums sexy and y sums lively, so items (2,1) and (3,4) give (5,5).
	/// </summary>
	public static Vector2 sumCharismaForList(List<Item> list)
	{
		Vector2 c = new Vector2(0,0);

		foreach(Item i in list)
		{
			c.x += i.sexy;
			c.y += i.lively;
		}
		
		
		return c;
	}
	
	
	
	
	
	/// <summary>
	/// The path uses the subcategory name, for example
	/// CharacterAssets/Parts/HANDBAG/itemIcon/57_icon for item 57 in HANDBAGS, so renaming a
	/// subcategory moves where icons are looked for.
	/// </summary>
	public static Texture2D GetIconOfItem(Item i)
	{
		return (Texture2D)Resources.Load("CharacterAssets/Parts/" + ItemSubcategories.getSubcategory(i.subCategoryId).subcategoryName + "/itemIcon/" + i.itemId  + "_icon");
	}
	public static bool isNoneItem(Item i)
	{
		return i.meta.Equals("Null");
	}
}
