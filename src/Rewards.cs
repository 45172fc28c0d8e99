/*
 * Keeps the game's rewards in a static in-memory list that is filled from, and written back to, a
 * SQLite Rewards table. Load replaces the list with every table row. getReward looks entries up by
 * id, so Load must run before lookups can find anything. Save writes each entry back as an
 * update-or-insert keyed on rewardId. CombineRewards adds several rewards into one new total
 * without touching the shared list, and a fixed array of default rewards is declared alongside.
 */
using UnityEngine;
using System.Collections.Generic;

public class Rewards  {
	
	/// <summary>
	/// Shared by every method here: Load clears and refills it, getReward reads it and Save
	/// persists it. It stays empty until Load runs.
	/// </summary>
	public static List<Reward> rewardsList = new List <Reward>();

	/// <summary>
	/// Default reward rows, with arguments in the constructor order Load uses: rewardId, remainder,
	/// coins, gems, exp, energy, item id list and skills. Every entry has remainder -1 and zero
	/// gems. Ids 37 to 63 carry a single item id and no coins or exp. Ids are not contiguous, so
	/// entries must be found by id rather than by array index.
	/// </summary>
	public static Reward[] initialRewardsList = {   new Reward(1, -1, 50, 0, 20, 0, string.Empty, new Skill(2, 0, 0, 0, 0)),
													new Reward(2, -1, 230, 0, 100, 0, string.Empty, new Skill(10, 0, 0, 0, 0)),
													new Reward(3, -1, 660, 0, 270, 0, string.Empty, new Skill(30, 0, 0, 0,0 )),
													new Reward(4, -1, 1250, 0, 500, 0, string.Empty, new Skill(60, 0, 0, 0, 0)),
													new Reward(5, -1, 3200, 0, 1350, 0, string.Empty, new Skill(180, 0, 0, 0, 0)),
													new Reward(6, -1, 5800, 0, 2300, 0, string.Empty, new Skill(360, 0, 0, 0, 0)),
													new Reward(7, -1, 9300, 0, 3700, 0, string.Empty, new Skill(600, 0, 0, 0, 0)),
													new Reward(8, -1, 14000, 0, 5600, 0, string.Empty, new Skill(960, 0, 0, 0, 0)),

													new Reward(9, -1, 120, 0, 50, 0, string.Empty, new Skill(0, 5, 0, 0, 0)),
													new Reward(10, -1, 340, 0, 140, 0, string.Empty, new Skill(0, 15, 0, 0, 0)),
													new Reward(11, -1, 980, 0, 400, 0, string.Empty, new Skill(0, 45, 0, 0, 0)),
													new Reward(12, -1, 2400, 0, 960, 0, string.Empty, new Skill(0, 120, 0, 0, 0)),
													new Reward(13, -1, 4000, 0, 1600, 0, string.Empty, new Skill(0, 240, 0, 0, 0)),
													new Reward(14, -1, 7500, 0, 3000, 0, string.Empty, new Skill(0, 480, 0, 0, 0)),
													new Reward(15, -1, 11000, 0, 4400, 0, string.Empty, new Skill(0, 720, 0, 0, 0)),
													new Reward(16, -1, 17000, 0, 6200, 0, string.Empty, new Skill(0, 1200, 0, 0, 0)),

													new Reward(17, -1, 340, 0, 150, 0, string.Empty, new Skill(0, 0, 0, 0, 15)),
													new Reward(18, -1, 660, 0, 270, 0, string.Empty, new Skill(0, 0, 0, 0, 30)),
													new Reward(19, -1, 1250, 0, 500, 0, string.Empty, new Skill(0, 0, 0, 0,60)),
													new Reward(20, -1, 2400, 0, 960, 0, string.Empty, new Skill(0, 0, 0, 0, 120)),
													new Reward(21, -1, 4000, 0, 1600, 0, string.Empty, new Skill(0, 0, 0, 0, 240)),
													new Reward(22, -1, 7500, 0, 3000, 0, string.Empty, new Skill(0, 0, 0, 0, 480)),
													new Reward(23, -1, 11000, 0, 4400, 0, string.Empty, new Skill(0, 0, 0, 0, 720)),
													new Reward(24, -1, 20000, 0, 7400, 0, string.Empty, new Skill(0, 0, 0, 0, 1440)),

													new Reward(26, -1, 1400, 0, 0, 0, string.Empty, new Skill(0, 0, 0, 0, 0)),
                                                    new Reward(29, -1, 1800, 0, 0, 0, string.Empty, new Skill(0, 0, 0, 0, 0)),
													new Reward(32, -1, 2500, 0, 0, 0, string.Empty, new Skill(0, 0, 0, 0, 0)),
													new Reward(34, -1, 50, 0, 0, 0, string.Empty, new Skill(0, 0, 0, 0, 0)),
													new Reward(35, -1, 3000, 0, 0, 0, string.Empty, new Skill(0, 0, 0, 0, 0)),

													new Reward(37, -1, 0, 0, 0, 0, "252", new Skill(0, 0, 0, 0, 0)),
													new Reward(38, -1, 0, 0, 0, 0, "475", new Skill(0, 0, 0, 0, 0)),
													new Reward(39, -1, 0, 0, 0, 0, "471", new Skill(0, 0, 0, 0, 0)),
													new Reward(40, -1, 0, 0, 0, 0, "93", new Skill(0, 0, 0, 0, 0)),
													new Reward(41, -1, 0, 0, 0, 0, "101", new Skill(0, 0, 0, 0, 0)),
													new Reward(42, -1, 0, 0, 0, 0, "104", new Skill(0, 0, 0, 0, 0)),
													new Reward(43, -1, 0, 0, 0, 0, "229", new Skill(0, 0, 0, 0, 0)),
													new Reward(44, -1, 0, 0, 0, 0, "233", new Skill(0, 0, 0, 0, 0)),
													new Reward(45, -1, 0, 0, 0, 0, "285", new Skill(0, 0, 0, 0, 0)),
													new Reward(46, -1, 0, 0, 0, 0, "286", new Skill(0, 0, 0, 0, 0)),
													new Reward(47, -1, 0, 0, 0, 0, "287", new Skill(0, 0, 0, 0, 0)),
													new Reward(48, -1, 0, 0, 0, 0, "291", new Skill(0, 0, 0, 0, 0)),
													new Reward(49, -1, 0, 0, 0, 0, "482", new Skill(0, 0, 0, 0, 0)),
													new Reward(50, -1, 0, 0, 0, 0, "473", new Skill(0, 0, 0, 0, 0)),
													new Reward(51, -1, 0, 0, 0, 0, "480", new Skill(0, 0, 0, 0, 0)),
													new Reward(52, -1, 0, 0, 0, 0, "478", new Skill(0, 0, 0, 0, 0)),
													new Reward(53, -1, 0, 0, 0, 0, "399", new Skill(0, 0, 0, 0, 0)),
													new Reward(54, -1, 0, 0, 0, 0, "483", new Skill(0, 0, 0, 0, 0)),
													new Reward(55, -1, 0, 0, 0, 0, "476", new Skill(0, 0, 0, 0, 0)),
													new Reward(56, -1, 0, 0, 0, 0, "481", new Skill(0, 0, 0, 0, 0)),
													new Reward(57, -1, 0, 0, 0, 0, "346", new Skill(0, 0, 0, 0, 0)),
													new Reward(58, -1, 0, 0, 0, 0, "441", new Skill(0, 0, 0, 0, 0)),
													new Reward(59, -1, 0, 0, 0, 0, "472", new Skill(0, 0, 0, 0, 0)),
													new Reward(60, -1, 0, 0, 0, 0, "426", new Skill(0, 0, 0, 0, 0)),
													new Reward(61, -1, 0, 0, 0, 0, "479", new Skill(0, 0, 0, 0, 0)),
													new Reward(62, -1, 0, 0, 0, 0, "474", new Skill(0, 0, 0, 0, 0)),
													new Reward(63, -1, 0, 0, 0, 0, "477", new Skill(0, 0, 0, 0, 0)),
													
													new Reward(101, -1, 500, 0, 10, 0, string.Empty, new Skill(0, 0, 0, 0, 0)),
													new Reward(102, -1, 500, 0, 20, 0, string.Empty, new Skill(0, 0, 0, 0, 0)),
													new Reward(103, -1, 500, 0, 30, 0, string.Empty, new Skill(0, 0, 0, 0, 0)),
													new Reward(104, -1, 500, 0, 40, 0, string.Empty, new Skill(0, 0, 0, 0, 0)),
													new Reward(105, -1, 500, 0, 40, 0, string.Empty, new Skill(0, 0, 0, 0, 0)),
													new Reward(106, -1, 2000, 0, 0, 0, string.Empty, new Skill(0, 0, 0, 0, 0)),
													new Reward(107, -1, 1000, 0, 300, 0, string.Empty, new Skill(0, 0, 0, 0, 0)),
													new Reward(108, -1, 1000, 0, 600, 0, string.Empty, new Skill(0, 0, 0, 0, 0)),
													new Reward(109, -1, 1000, 0, 1000, 0, string.Empty, new Skill(0, 0, 0, 0, 0)),
													new Reward(110, -1, 0, 0, 200, 0, string.Empty, new Skill(0, 0, 0, 0, 0)),
													new Reward(111, -1, 10000, 0, 0, 0, string.Empty, new Skill(0, 0, 0, 0, 0)),
													new Reward(112, -1, 20000, 0, 0, 0, string.Empty, new Skill(0, 0, 0, 0, 0)),
													new Reward(113, -1, 0, 0, 100, 0, string.Empty, new Skill(0, 0, 0, 0, 0)),
													new Reward(114, -1, 0, 0, 200, 0, string.Empty, new Skill(0, 0, 0, 0, 0)),
													new Reward(115, -1, 0, 0, 300, 0, string.Empty, new Skill(0, 0, 0, 0, 0)),
													new Reward(116, -1, 0, 0, 400, 0, string.Empty, new Skill(0, 0, 0, 0, 0)),
													new Reward(117, -1, 0, 0, 500, 0, string.Empty, new Skill(0, 0, 0, 0, 0)),
													new Reward(118, -1, 0, 0, 100, 0, string.Empty, new Skill(0, 0, 0, 0, 0)),
													new Reward(119, -1, 0, 0, 150, 0, string.Empty, new Skill(0, 0, 0, 0, 0)),
													new Reward(120, -1, 0, 0, 200, 0, string.Empty, new Skill(0, 0, 0, 0, 0)),
													new Reward(121, -1, 0, 0, 100, 0, string.Empty, new Skill(0, 0, 0, 0, 0)),
													new Reward(122, -1, 0, 0, 200, 0, string.Empty, new Skill(0, 0, 0, 0, 0)),
													new Reward(123, -1, 0, 0, 300, 0, string.Empty, new Skill(0, 0, 0, 0, 0)),
													
													new Reward(127, -1, 500, 0, 1000, 0, string.Empty, new Skill(0, 0, 0, 0, 0)),
													
													new Reward(132, -1, 2000, 0,  10, 0, string.Empty, new Skill(0, 0, 0, 0, 0)),
													new Reward(133, -1, 5000, 0,  0, 0, string.Empty, new Skill(0, 0, 0, 0, 0)),
													
													new Reward(168, -1, 10, 0,  0, 0, string.Empty, new Skill(0, 0, 0, 0, 0))
			};
	
	/// <summary>
	/// Scans the list and returns the first entry whose rewardId matches. It returns null when none
	/// does, including before Load has filled the list, and a duplicate id would only ever yield
	/// its first entry.
	/// </summary>
	public static Reward getReward(int rId)
	{
		foreach(Reward r in Rewards.rewardsList)
		{
			if(r.rewardId == rId)
				return r;	
		}
		return null;
	}
	
	public static Reward CombineRewards(List<Reward> list)
	{
		// The result is a fresh Reward with id 100000 and remainder 1 rather than one of the
		// inputs, so summing never alters stored rewards. An empty list gives this reward with
		// every total at zero.
		Reward r = new Reward(100000, 1, 0, 0, 0, 0, string.Empty, new Skill(0, 0, 0, 0, 0));
		foreach(Reward re in list)
		{
			r.coins+= re.coins;
			r.gems += re.gems;
			r.exp += re.exp;
			r.energy += re.energy;
			// Item ids are joined with commas, and the separator is added only once the total
			// already holds something: combining "93", "" and "101" gives "93,101". itemIds must
			// not be null on any input, since Equals is called on it.
			if(!re.itemIds.Equals(string.Empty))
			{
				if(!r.itemIds.Equals(string.Empty))
					r.itemIds+= ",";
				r.itemIds += re.itemIds;
			}
			// Each of the first Skill.skillTypes skill values is summed index by index, so every
			// input's skill array needs at least that many entries.
			for(int j = 0; j < Skill.skillTypes; j++)
				r.skills.skill[j] += re.skills.skill[j];
		}
		return r;
	}
	
	/// <summary>
	/// Doubles each single quote so a value can sit inside a quoted SQL literal: it's becomes
	/// it''s. Null stays null, which string concatenation in Save then writes as an empty literal.
	/// </summary>
	private static string EscapeSql(string value)
	{
		return value == null ? null : value.Replace("'", "''");
	}
	
	public static void Save()
	{
		// Returns without writing anything while the database is not initialized, so any changes
		// remain only in memory.
		if (!DatabaseManager.SharedManager.IsInitialized)
			return;
		
		foreach (Reward r in Rewards.rewardsList)
		{
			// For each reward, passes a SELECT matching its rewardId, a one-statement UPDATE list
			// and a one-statement INSERT list. Numeric fields are concatenated as they are, while
			// itemIds and the skills string are quoted and escaped. Skills are written in the
			// string form that Load parses back with the Skill(string) constructor.
			DatabaseManager.SharedManager.UpdateOrInsert(
		    	"SELECT * FROM Rewards WHERE rewardId = '" + r.rewardId + "'",	
				new List <string>{"UPDATE Rewards SET  " +
					" remainder = " + r.remainder + 
					" ,coins = " + r.coins +
					" ,gems = " + r.gems + 
					" ,exp = " + r.exp +
					" ,energy = " + r.energy +
					" ,itemIds = '" + EscapeSql(r.itemIds) + "'" + 
					" ,skills = '" + EscapeSql(Skill.GetSkillAsString(r.skills)) + "'" +
					" WHERE rewardId = " + r.rewardId},
				new List <string>{"INSERT INTO Rewards (rewardId" +
								", remainder" +
								", coins" +
								", gems" +
								", exp" +
								", energy" +
								", itemIds" +
								", skills) VALUES( " +
					r.rewardId +
					"  , " + r.remainder +
					" , " + r.coins +
					" , " + r.gems +
					" , " + r.exp + 
					" , " + r.energy +
					" , " + "'" + EscapeSql(r.itemIds) + "'" +
					" , " +  "'" + EscapeSql(Skill.GetSkillAsString(r.skills)) + "')"});
		}
	}
	
	public static void Load()
	{
		// Clearing first makes Load a full replacement, so repeated calls do not duplicate entries
		// and rows removed from the table also disappear from memory.
		Rewards.rewardsList.Clear();
		SQLiteQuery qr;
		qr = new SQLiteQuery (DatabaseManager.SharedManager.db, "SELECT * FROM Rewards");
		// Each row becomes one Reward, and this constructor argument order is the column mapping
		// that the default table follows.
		while(qr.Step())
		{
			Rewards.rewardsList.Add(new Reward(qr.GetInteger("rewardId"),
				            qr.GetInteger("remainder"),
				            qr.GetInteger("coins"),
				            qr.GetInteger("gems"),
				            qr.GetInteger("exp"),
				            qr.GetInteger("energy"),
				            qr.GetString("itemIds"),
				            new Skill(qr.GetString("skills"))));
		}
		// Releases the query once every row has been read.
		qr.Release();
    }
}
