/*
 * Keeps the boyfriend roster in the static boyfriendsList and moves it to and from the Boyfriends
 * table of the shared SQLite database. Load clears and rebuilds the list row by row. Save writes
 * each entry back through DatabaseManager.UpdateOrInsert. List-valued fields are stored as
 * comma-joined text through intListToString and read back with stringToIntList. The lookup methods
 * only read boyfriendsList, so it has to be filled before GetBoyfriend or GetBoyfriendByCriteria
 * can find anyone.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class Boyfriends
{
	public static List<int> checkPoints = new List<int>{50400,43200,0};
	public static List<Boyfriend> boyfriendsList = new List<Boyfriend>();
	/// <summary>
	/// Arguments follow the long Boyfriend constructor: id, name, title, meta, mesh, flirtExp,
	/// maxFlirtExp, charismaRequired, then the six lists, rewardTimer and dlcId. Every entry starts
	/// at flirtExp 0 of 10000 with rewardTimer -1, the value the location search accepts.
	/// </summary>
	public static List<Boyfriend> initialBoyfriendsList = new List<Boyfriend>{
		new Boyfriend(1,"Will","Tennis Player",string.Empty,"BF_tennis_mesh",
			0,10000,0,
			new List<int>{1, 2},
			new List<int>{37, 26, 42},
			new List<int>{1, 300, 2},
			new List<int>{30, 20, 15},
			new List<int>{0, 79, 479},
			new List<int>{0,0,0}, -1, 0
			),
		new Boyfriend(2,"Charlie","Student",string.Empty,"BF_normal_mesh",
			0,10000,0,
			new List<int>{1, 2},
			new List<int>{52, 26, 59},
			new List<int>{1, 300, 2},
			new List<int>{30, 20, 15},
			new List<int>{0, 79, 479},
			new List<int>{0,0,0}, -1, 0
			),
		new Boyfriend(3,"Sam","Captain",string.Empty,"BF_pilot_mesh",
			0,10000,0,
			new List<int>{3, 4},
			new List<int>{50, 26, 61},
			new List<int>{1, 300, 2},
			new List<int>{30, 20, 15},
			new List<int>{0, 79, 479},
			new List<int>{0,0,0}, -1, 0
			),
		new Boyfriend(8,"Rich","Banker",string.Empty,"BF_007_mesh",
			0,10000,0,
			new List<int>{3, 4},
			new List<int>{44, 26, 60},
			new List<int>{1, 300, 2},
			new List<int>{30, 20, 15},
			new List<int>{0, 79, 479},
			new List<int>{0,0,0}, -1, 0
			),
		new Boyfriend(7,"Jim","Werewolf",string.Empty,"BF_wolverine_mesh",
			0,10000,40,
			new List<int>{1, 2},
			new List<int>{51, 29, 56},
			new List<int>{1, 300, 2},
			new List<int>{50, 34, 25},
			new List<int>{0, 79, 479},
			new List<int>{0,0,0}, -1, 3
			),		

		new Boyfriend(11,"Toby","Bear",string.Empty,"BF_Ted_mesh",
			0,10000,40,
			new List<int>{1, 2},
			new List<int>{39, 29, 58},
			new List<int>{1, 300, 2},
			new List<int>{50, 34, 25},
			new List<int>{0, 79, 479},
			new List<int>{0,0,0}, -1, 3
			),
		new Boyfriend(13,"Jammy","Chef",string.Empty,"BF_jamie_mesh",
			0,10000,40,
			new List<int>{1, 2},
			new List<int>{38, 29, 55},
			new List<int>{1, 300, 2},
			new List<int>{50, 34, 25},
			new List<int>{0, 79, 479},
			new List<int>{0,0,0}, -1, 3
			),
		new Boyfriend(18,"Carl","Hero",string.Empty,"BF_superman_mesh",
			0,10000,40,
			new List<int>{3, 4},
			new List<int>{45, 29, 46},
			new List<int>{1, 300, 2},
			new List<int>{50, 34, 25},
			new List<int>{0, 79, 479},
			new List<int>{0,0,0}, -1, 3
			),
		new Boyfriend(16,"Dave","Football Star",string.Empty,"BF_beckham_mesh",
			0,10000,70,
			new List<int>{3, 4},
			new List<int>{41, 32, 47},
			new List<int>{2, 600, 4},
			new List<int>{42, 27, 20},
			new List<int>{0, 79, 479},
			new List<int>{0,0,0}, -1, 3
			),

		new Boyfriend(17,"Baby","Pop Star",string.Empty,"BF_justin_mesh",
			0,10000,70,
			new List<int>{1, 2},
			new List<int>{40, 32, 48},
			new List<int>{2, 600, 4},
			new List<int>{42, 27, 20},
			new List<int>{0, 79, 479},
			new List<int>{0,0,0}, -1, 3
			),

		new Boyfriend(19,"Thor","Lord of Storms",string.Empty,"BF_thor_mesh",
			0,10000,70,
			new List<int>{3, 4},
			new List<int>{49, 32, 54},
			new List<int>{2, 600, 4},
			new List<int>{42, 27, 20},
			new List<int>{0, 79, 479},
			new List<int>{0,0,0}, -1, 3
			),

		new Boyfriend(20,"Toni","Iron Nutcracker",string.Empty,"BF_nut_mesh",
			0,10000,70,
			new List<int>{1, 2},
			new List<int>{62, 35, 63},
			new List<int>{2, 600, 4},
			new List<int>{42, 27, 20},
			new List<int>{0, 79, 479},
			new List<int>{0,0,0}, -1, 3
			),
	};
	/// <summary>
	/// Returns without writing when the database is not initialized. For each boyfriend it hands
	/// UpdateOrInsert a lookup by id plus an UPDATE and an INSERT carrying the same columns, so a
	/// new column must be added to both statements.
	/// </summary>
	public static void Save()
	{
		if (!DatabaseManager.SharedManager.IsInitialized)
		{
			return;
		}
		foreach (Boyfriend bf in boyfriendsList) 
		{
			// Text goes through escapeSql and lists through intListToString, so location {1, 2} is
			// stored as '1,2'. A null text field concatenates as empty text. The maxFlirtExp field
			// maps to the flirtExpMax column.
			DatabaseManager.SharedManager.UpdateOrInsert (
				"SELECT * FROM Boyfriends WHERE boyfriendId = '"+bf.boyfriendId+"'",
				new List<string> { 
				"UPDATE Boyfriends SET "+
					"  boyfriendName = '"+escapeSql(bf.boyfriendName)+
					"' "+
					",meshName = '"+escapeSql(bf.meshName)+
					"' "+
					",title = '"+escapeSql(bf.title)+
					"' "+
					",meta = '"+escapeSql(bf.meta)+
					"' "+
					",flirtExp = "+bf.flirtExp+
					" "+
					",flirtExpMax = "+bf.maxFlirtExp+
					" "+
					",charismaRequired = "+bf.charismaRequired+
					" "+
					",location = '"+intListToString(bf.location)+
					"' "+
					",rewardIds = '"+intListToString(bf.rewardIds)+
					"' "+
					",flirtCost = '"+intListToString(bf.flirtCost)+
					"' "+
					",flirtRepeat = '"+intListToString(bf.flirtRepeat)+
					"' "+
					",instantGiftCost = '"+intListToString(bf.instantGiftCost)+
					"' "+
					",rewardClaimed = '"+intListToString(bf.rewardClaimed)+
					"' "+
					",rewardTimer = "+bf.rewardTimer+
					" "+
					",dlcId = "+bf.dlcId+
					" WHERE boyfriendId = "+bf.boyfriendId
				},
				new List<string> { 
					"INSERT INTO Boyfriends (boyfriendId, boyfriendName, meshName, title, meta, flirtExp, flirtExpMax, charismaRequired, "+
					"location, rewardIds, flirtCost, flirtRepeat, instantGiftCost, rewardClaimed, rewardTimer, dlcId) VALUES ("+
					bf.boyfriendId+
					" , '"+escapeSql(bf.boyfriendName)+
					"' , '"+escapeSql(bf.meshName)+
					"' , '"+escapeSql(bf.title)+
					"' , '"+escapeSql(bf.meta)+
					"' , "+bf.flirtExp+
					" , "+bf.maxFlirtExp+
					" , "+bf.charismaRequired+
					" , '"+intListToString(bf.location)+
					"' , '"+intListToString(bf.rewardIds)+
					"' , '"+intListToString(bf.flirtCost)+
					"' , '"+intListToString(bf.flirtRepeat)+
					"' , '"+intListToString(bf.instantGiftCost)+
					"' , '"+intListToString(bf.rewardClaimed)+
					"' , "+bf.rewardTimer+
					" , "+bf.dlcId+
					")"
				}
			);
		}
	}

	/// <summary>
	/// Doubles each single quote so the text fits inside a quoted SQL literal, so it's becomes
	/// it''s. Null is returned unchanged.
	/// </summary>
	private static string escapeSql(string value)
	{
		return value == null ? null : value.Replace("'", "''");
	}
	
	/// <summary>
	/// Clears first so a reload replaces the roster instead of appending to it. The constructor
	/// takes title and meta before meshName, which differs from the column order Save uses.
	/// </summary>
	public static void Load()
	{
		boyfriendsList.Clear ();
		SQLiteQuery query_statement = new SQLiteQuery(DatabaseManager.SharedManager.db, 
		                                              "SELECT * FROM Boyfriends");
		while (query_statement.Step())
		{
			boyfriendsList.Add (new Boyfriend(
				query_statement.GetInteger("boyfriendId"), 
				query_statement.GetString ("boyfriendName"),
				query_statement.GetString ("title"),
				query_statement.GetString ("meta"),
				query_statement.GetString ("meshName"),
				query_statement.GetInteger("flirtExp"),
				query_statement.GetInteger("flirtExpMax"),
				query_statement.GetInteger("charismaRequired"),
				stringToIntList(query_statement.GetString ("location")),
				stringToIntList(query_statement.GetString ("rewardIds")),
				stringToIntList(query_statement.GetString ("flirtCost")),
				stringToIntList(query_statement.GetString ("flirtRepeat")),
				stringToIntList(query_statement.GetString ("instantGiftCost")),
				stringToIntList(query_statement.GetString ("rewardClaimed")),
				query_statement.GetInteger("rewardTimer"),
				query_statement.GetInteger("dlcId")
			));
		}
		query_statement.Release ();
	}
	
	/// <summary>
	/// Puts a comma before every item except the first, which it detects by result still being
	/// empty. {1, 300, 2} gives "1,300,2" and an empty list gives an empty string. The list must
	/// not be null, because foreach throws on null.
	/// </summary>
	public static string intListToString(List<int> list)
	{
		string result = string.Empty;
		foreach (int i in list) 
		{
			if(!result.Equals(string.Empty)) result+= ",";
			result += string.Empty + i;
		}
		return result;
	}
	
	/// <summary>
	/// Inverse of intListToString: null or empty text yields an empty list. A part that fails to
	/// parse is logged and skipped, so "1,x,2" gives {1, 2}.
	/// </summary>
	public static List<int> stringToIntList(string st)
	{
		List<int> result = new List<int> {};
		if (st == null) 
		{
			return result;
		}
		if (!st.Equals (string.Empty)) 
		{
			string[] parts = st.Split (',');
			foreach (string part in parts) 
			{
				try
				{
					result.Add (int.Parse(part));
				}
				catch(Exception e)
				{
					Log.Debug (e);
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Linear scan that returns the first record with the id, or null when there is none.
	/// </summary>
	public static Boyfriend GetBoyfriend(int id)
	{
		foreach (Boyfriend b in boyfriendsList) 
		{
			if (b.boyfriendId == id) 
			{
				return b;
			}
		}
		return null;
	}

	/// <summary>
	/// Picks uniformly among boyfriends who list loc, need no more than charisma, have rewardTimer
	/// -1 and are not in exclude. exclude must be non-null and matches by reference, because
	/// Boyfriend does not override Equals.
	/// </summary>
	public static Boyfriend GetBoyfriendByCriteria(int loc, int charisma, List<Boyfriend> exclude)
	{
		List<Boyfriend> fits = new List<Boyfriend> {};
		foreach (Boyfriend bf in boyfriendsList) 
		{
			//checks for fit
			if(bf.location.Contains(loc) && charisma >= bf.charismaRequired && bf.rewardTimer == -1 && !exclude.Contains(bf))
			{
				fits.Add(bf);
			}
		}
		if (fits.Count > 0) 
		{
			return fits[UnityEngine.Random.Range(0, fits.Count)];
		}

// no criteria found, but try get random boyfriend from this spot, maybe he isn't up yet
		for (int i = 0; i<20; i++) 
		{
			// The fallback ignores charisma and rewardTimer and makes up to 20 random draws,
			// keeping the first one at loc that is not excluded. Draws can repeat, so it may
			// return null even when such a boyfriend exists.
			Boyfriend tb = boyfriendsList[UnityEngine.Random.Range(0, boyfriendsList.Count)];
			if(!exclude.Contains(tb) && tb.location.Contains(loc))
			{
				return tb;
			}
		}
		//no boyfriend found from this location, return null and let the human choose a place to look at
		return null;
	}

	/// <summary>
	/// Ignores location and rewardTimer and keeps boyfriends who need no more than charisma and are
	/// still below maxFlirtExp. With charisma 40, an entry needing 70, or one at 10000 of 10000, is
	/// left out.
	/// </summary>
	public static Boyfriend GetBoyfriendByCriteria(int charisma)
	{
		List<Boyfriend> fits = new List<Boyfriend> {};
		foreach (Boyfriend bf in boyfriendsList) 
		{
			//checks for fit
			if(charisma >= bf.charismaRequired && bf.flirtExp < bf.maxFlirtExp)
			{
				fits.Add(bf);
			}
		}
		if (fits.Count > 0) 
		{
			return fits[UnityEngine.Random.Range(0, fits.Count)];
		}

		//no boyfriend found with this charisma
		return null;
	}

	/// <summary>
	/// For id 7 it loads Boyfriends/itemIcon/bf_7_icon. Resources.Load gives null for a missing
	/// asset, and the cast passes that null on.
	/// </summary>
	public static Texture2D GetIconOfBoyfriend(Boyfriend i)
	{
		return (Texture2D)Resources.Load("Boyfriends/itemIcon/bf_" + i.boyfriendId + "_icon");
	}
}

/// <summary>
/// Mutable record; the constructor stores the caller's lists by reference, so the caller and the
/// record share them.
/// </summary>
public class Boyfriend
{
	public int boyfriendId;
	public string boyfriendName;
	public string meshName;
	public string title;
	public string meta;
	public int flirtExp;
	public int maxFlirtExp;
	public int charismaRequired;
	public List<int> location;
	public List<int> rewardIds;
	public List<int> flirtCost;
	public List<int> flirtRepeat;
	public List<int> instantGiftCost;
	public List<int> rewardClaimed;
	public int rewardTimer;
	public int dlcId;
	/// <summary>
	/// Neither constructor sets these three, and Boyfriends.Save and Load never touch them.
	/// </summary>
	public string iconURL;
	public string md5Hash;
	public string bundleUrl;

	/// <summary>
	/// Sets only the id, so the list fields stay null until they are assigned.
	/// </summary>
	public Boyfriend(int pBfId)
	{
		boyfriendId = pBfId;
	}

	public Boyfriend(
		int pBfId,
		string pBfName,
		string pTitle,
		string pMeta,
		string pMeshName,
		int    pFlirtExp,
		int pMaxFlirtExp,
		int   pCharismaReq,
		List<int> pLocation,
		List<int> pRewards,
		List<int> pFlirtCost,
		List<int> pFlirtRepeat,
		List<int> pInstantGiftCost,
		List<int> pRewardClaimed,
		int   pTimer,
		int   pDlc
	)
	{
		boyfriendId = pBfId;
		boyfriendName = pBfName;
		title = pTitle;
		meta = pMeta;
		meshName = pMeshName;
		flirtExp = pFlirtExp;
		maxFlirtExp = pMaxFlirtExp;
		charismaRequired = pCharismaReq;
		location = pLocation;
		rewardIds = pRewards;
		flirtCost = pFlirtCost;
		flirtRepeat = pFlirtRepeat;
		instantGiftCost = pInstantGiftCost;
		rewardClaimed = pRewardClaimed;
		rewardTimer = pTimer;
		dlcId = pDlc;
	}
}
