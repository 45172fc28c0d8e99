/*
 * Keeps clothing conflict rules and applies them when a player puts an item on. Load and Save move
 * the rules in allConflictDBs to and from the ItemConflicts table, storing enum values by name.
 * GenerateConflictsByDB expands each rule into concrete item-to-item entries in allConflicts.
 * Items.allItems must therefore be loaded before that expansion runs, or nothing is generated.
 * Attack and NeedToAlternative read only allConflicts.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class ItemConflicts
{
	public enum ConflictType
	{
		NULL = 0,
		S2S = 1,//Subcategory to subcategory
		S2I = 2,//subcategory to item
		I2S = 3,//item to subcategory
		I2I = 4,//item to item
	}
	
	/// <summary>
	/// Attack acts only on DESTROY and NeedToAlternative only on ALTERNATIVE; NULL and NOTHING
	/// entries are expanded like the others but trigger neither.
	/// </summary>
	public enum ConflictAction
	{
		NULL = 0,
		DESTROY = 1,
		ALTERNATIVE = 2,
		NOTHING = 3,
	}
	
	/// <summary>
	/// Seed rules in stored form. The S2S rows use subcategory ids 9, 10 and 13 (TOP, DRESS,
	/// SKIRT), each pair listed in both directions so either piece removes the other. The I2I rows
	/// use item ids.
	/// </summary>
	public static List<ItemConflictDB> initialConflictDBs = new List<ItemConflictDB>()
	{
		new ItemConflictDB(9, 10, ConflictType.S2S, ConflictAction.DESTROY),
		new ItemConflictDB(10, 9, ConflictType.S2S, ConflictAction.DESTROY),
		new ItemConflictDB(10, 13, ConflictType.S2S, ConflictAction.DESTROY),
		new ItemConflictDB(13, 10, ConflictType.S2S, ConflictAction.DESTROY),
		
		new ItemConflictDB(12,	434, ConflictType.I2I, ConflictAction.ALTERNATIVE),
		new ItemConflictDB(13,	434, ConflictType.I2I, ConflictAction.ALTERNATIVE),
		new ItemConflictDB(12,	435, ConflictType.I2I, ConflictAction.ALTERNATIVE),
		new ItemConflictDB(13,	435, ConflictType.I2I, ConflictAction.ALTERNATIVE),
		new ItemConflictDB(12,	464, ConflictType.I2I, ConflictAction.ALTERNATIVE),
		new ItemConflictDB(13,	464, ConflictType.I2I, ConflictAction.ALTERNATIVE),
		
		new ItemConflictDB(28,	463, ConflictType.I2I, ConflictAction.ALTERNATIVE),
		new ItemConflictDB(56,	463, ConflictType.I2I, ConflictAction.ALTERNATIVE),
		new ItemConflictDB(58,	463, ConflictType.I2I, ConflictAction.ALTERNATIVE),
		new ItemConflictDB(59,	463, ConflictType.I2I, ConflictAction.ALTERNATIVE),
		
		new ItemConflictDB(28,	464, ConflictType.I2I, ConflictAction.ALTERNATIVE),
		new ItemConflictDB(56,	464, ConflictType.I2I, ConflictAction.ALTERNATIVE),
		new ItemConflictDB(58,	464, ConflictType.I2I, ConflictAction.ALTERNATIVE),
		new ItemConflictDB(59,	464, ConflictType.I2I, ConflictAction.ALTERNATIVE),
		
		new ItemConflictDB(28,	466, ConflictType.I2I, ConflictAction.ALTERNATIVE),
		new ItemConflictDB(56,	466, ConflictType.I2I, ConflictAction.ALTERNATIVE),
		new ItemConflictDB(58,	466, ConflictType.I2I, ConflictAction.ALTERNATIVE),
		new ItemConflictDB(59,	466, ConflictType.I2I, ConflictAction.ALTERNATIVE),
	};

	/// <summary>
	/// Holds at most one entry per ordered pair of item ids, because every AddConflict overload
	/// removes an existing entry for the pair before adding its own.
	/// </summary>
	public static List<ItemConflict> allConflicts = new List<ItemConflict>();
	public static List<ItemConflictDB> allConflictDBs = new List<ItemConflictDB>();

	/// <summary>
	/// Keys each row on both ids plus the type. Enum values are written as names such as "S2S" and
	/// "DESTROY", which Load reads back with Enum.Parse.
	/// </summary>
	public static void Save()
	{
		if(!DatabaseManager.SharedManager.IsInitialized)
			return;
		

		foreach(ItemConflictDB dbx in allConflictDBs)
		{
			// One row per (attacker, defenser, type); two rows differing only by type are kept
			// apart.
			DatabaseManager.SharedManager.UpdateOrInsert(	"SELECT * FROM ItemConflicts WHERE item1Id = " + dbx.attacker + " AND item2Id = " + dbx.defenser + " AND conflictType = '" + dbx.conflictType.ToString() + "'", 
															new List<string>{"UPDATE ItemConflicts SET " + 
							                                 				" conflictType = '"+ dbx.conflictType.ToString() +"'," +
							                                 				"conflictAction = '"+ dbx.action.ToString() +"' " +
							                                 				"WHERE item1Id = " + dbx.attacker + " AND item2Id = " + dbx.defenser + " AND conflictType = '" + dbx.conflictType.ToString() + "'"},
						                                	new List<string>{"INSERT INTO ItemConflicts " +
							                                		" (item1Id, item2Id, conflictType, conflictAction) "+
							                                		"VALUES(" + dbx.attacker + " , " + dbx.defenser + " , '" + dbx.conflictType.ToString() + "' , '" + dbx.action.ToString() + "')"});
		}
	}
	
	public static void Load()
	{
		// Clearing first makes Load replace the rules instead of appending to them.
		allConflictDBs.Clear();
		
		SQLiteQuery q;
		
		string query = "SELECT * FROM ItemConflicts";
		q = new SQLiteQuery(DatabaseManager.SharedManager.db, query);

		while(q.Step())
		{
			// Enum.Parse throws on text that is not an enum name, so one row with an unknown type
			// or action stops the whole load.
			allConflictDBs.Add(new ItemConflictDB( q.GetInteger("item1Id"),
			                                      q.GetInteger("item2Id"),
			                                      (ConflictType)Enum.Parse(typeof(ConflictType),q.GetString("conflictType")),
			                                      (ConflictAction)Enum.Parse(typeof(ConflictAction),q.GetString("conflictAction"))));

		}
		q.Release();
		GenerateConflictsByDB();

	}
	
	public static void GenerateConflictsByDB()
	{
		allConflicts.Clear();
		
		// Sorting runs S2S, S2I, I2S, then I2I, and a later AddConflict replaces the entry for the
		// same pair, so later types win. For example, S2S 9 to 10 DESTROY first fills every
		// top-dress pair, and an I2I rule for one of those pairs then replaces that pair's action.
		// List.Sort is not stable, so rules of equal type keep no fixed order.
		allConflictDBs.Sort(delegate(ItemConflictDB x, ItemConflictDB y) { return ((int)x.conflictType).CompareTo((int)y.conflictType); });
		
		foreach(ItemConflictDB dbx in allConflictDBs)
		{
			if (dbx.conflictType.Equals(ConflictType.I2I))
			{
				// getItem returns null for an unknown id; AddConflict skips such a rule.
				AddConflict(Items.getItem(dbx.attacker),Items.getItem(dbx.defenser),dbx.action);
			}
			else if (dbx.conflictType.Equals(ConflictType.I2S))
			{
				AddConflict(Items.getItem(dbx.attacker),ItemSubcategories.getSubcategory(dbx.defenser),dbx.action);
			}
			else if (dbx.conflictType.Equals(ConflictType.S2I))
			{
				AddConflict(ItemSubcategories.getSubcategory(dbx.attacker),Items.getItem(dbx.defenser),dbx.action);
			}
			else if (dbx.conflictType.Equals(ConflictType.S2S))
			{
				AddConflict(ItemSubcategories.getSubcategory(dbx.attacker),ItemSubcategories.getSubcategory(dbx.defenser),dbx.action);
			}
		}
	}

	/// <summary>
	/// Skips unknown (null) and placeholder "Null" items; at most one conflict per ordered pair,
	/// newest replaces older.
	/// </summary>
	public static void AddConflict(Item pAttacker, Item pDefenser, ConflictAction pAction)
	{
		if(pAttacker != null && pDefenser != null && !Items.isNoneItem(pAttacker) && !Items.isNoneItem(pDefenser))
		{
			if(getConflict(pAttacker.itemId, pDefenser.itemId)!=null)
				allConflicts.Remove(getConflict(pAttacker.itemId, pDefenser.itemId));


			allConflicts.Add(new ItemConflict(pAttacker.itemId, pDefenser.itemId, pAction));
		}
	}

	/// <summary>
	/// The subcategory must not be null, since its id is read before any check. An empty
	/// subcategory adds nothing, and placeholder items in it are skipped.
	/// </summary>
	public static void AddConflict(Item pAttacker, ItemSubcategory pDefenser, ConflictAction pAction)
	{

		foreach(Item i in Items.getItemsFromSubcategory(pDefenser.subcategoryid))
		{
			if(pAttacker != null && !Items.isNoneItem(pAttacker) && !Items.isNoneItem(i))
			{
				if(getConflict(pAttacker.itemId, i.itemId)!=null)
					allConflicts.Remove(getConflict(pAttacker.itemId, i.itemId));

				allConflicts.Add(new ItemConflict(pAttacker.itemId, i.itemId, pAction));
			}
		}
	}
	/// <summary>
	/// Mirror of the previous overload with the subcategory on the first side; that subcategory
	/// must not be null.
	/// </summary>
	public static void AddConflict(ItemSubcategory pAttacker, Item pDefenser, ConflictAction pAction)
	{
		foreach(Item a in Items.getItemsFromSubcategory(pAttacker.subcategoryid))
		{
			if(pDefenser != null && !Items.isNoneItem(a) && !Items.isNoneItem(pDefenser))
			{
				if(getConflict(a.itemId, pDefenser.itemId)!=null)
					allConflicts.Remove(getConflict(a.itemId, pDefenser.itemId));

				allConflicts.Add(new ItemConflict(a.itemId, pDefenser.itemId, pAction));
			}
		}
	}
	/// <summary>
	/// Adds the full cross product: 3 real items against 4 gives 12 entries, each replacing any
	/// earlier entry for its pair. Both subcategories must be non-null.
	/// </summary>
	public static void AddConflict(ItemSubcategory pAttacker, ItemSubcategory pDefenser, ConflictAction pAction)
	{

		foreach(Item a in Items.getItemsFromSubcategory(pAttacker.subcategoryid))
		{
			foreach(Item b in Items.getItemsFromSubcategory(pDefenser.subcategoryid))
			{
				if(!Items.isNoneItem(a) && !Items.isNoneItem(b))
				{
					if(getConflict(a.itemId, b.itemId)!=null)
						allConflicts.Remove(getConflict(a.itemId, b.itemId));

					allConflicts.Add(new ItemConflict(a.itemId, b.itemId, pAction));
				}
			}
		}
	}

	/// <summary>
	/// For every DESTROY entry whose first id is i, if the player wears the second item, that item
	/// is replaced by the placeholder of its subcategory. With seed rule 9 to 10, putting on a top
	/// swaps a worn dress for the DRESS placeholder.
	/// </summary>
	public static void Attack(Item i, Player p)
	{
		foreach(ItemConflict ic in allConflicts)
		{
			if(ic.attacker == i.itemId && p.isWearingItem(Items.getItem(ic.defenser)) && ic.action.Equals(ConflictAction.DESTROY))
			{
				p.wearItem(Items.getNoneItemOfSubcategory(Items.getItem(ic.defenser).subCategoryId));

			}

		}
	}

	/// <summary>
	/// Checks the opposite direction from Attack: it returns true when i is the second id of an
	/// ALTERNATIVE entry whose first item the player wears. With seed row 12 to 434, wearing item
	/// 12 makes this true for item 434.
	/// </summary>
	public static bool NeedToAlternative(Item i, Player p)
	{
		foreach(ItemConflict ic in allConflicts)
		{
			if(ic.action.Equals(ConflictAction.ALTERNATIVE))
			{
				if(ic.defenser == i.itemId && p.isWearingItem(Items.getItem(ic.attacker)))
					return true;
			}
		}

		return false;
	}



	/// <summary>
	/// Returns the first match for the ordered pair, so (a, b) and (b, a) are separate entries.
	/// </summary>
	public static ItemConflict getConflict(int pAttacker, int pDefenser)
	{
		foreach(ItemConflict ic in allConflicts)
		{
			if(ic.attacker == pAttacker && ic.defenser == pDefenser)
				return ic;
		}
		return null;
	}

	/// <summary>
	/// Uses the same key as Save, so two rules for one pair that differ only in type are told
	/// apart.
	/// </summary>
	public static ItemConflictDB getConflictDB(int pAttacker, int pDefenser, ConflictType pType)
	{
		foreach(ItemConflictDB ic in allConflictDBs)
		{
			if(ic.attacker == pAttacker && ic.defenser == pDefenser && ic.conflictType.Equals(pType) )
				return ic;
		}
		return null;
	}
}
