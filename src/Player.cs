/*
 * Holds one player in memory and mirrors it to SQLite. The constructor turns the purchased and
 * wearing id strings into item lists through Items.stringToItemList. wearItem swaps within a
 * subcategory, lets ItemConflicts act and then saves, while the Gain methods change values in
 * memory only. Save deletes and rewrites the player's rows in all four tables. LoadMainPlayer
 * reverses this, finding the player by its mainPlayer meta row. ExpTable must be loaded before any
 * level is computed, as InitDBScene does before NewPlayer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A player: the main player (Globals.mainPlayer) or a friend. Stored in Players, PlayersToItems,
/// PlayerMeta and PlayersToSocials; the main player also keeps its currencies, exp, level, energy and
/// the Globals purchase and DLC flags as PlayerMeta rows.
/// </summary>
public class Player
{
	public int playerId;
	public List<Item> owningItems;
	public List<Item> wearingItems;
	public SocialElement facebookElement = new SocialElement(SocialElement.TYPE.FACEBOOK);
	public SocialElement googlePlusElement = new SocialElement(SocialElement.TYPE.GOOGLEPLUS);
	public SocialElement twitterElement = new SocialElement(SocialElement.TYPE.TWITTER);

	/// <summary>
	/// Private; read and replaced only through getSkill and setSkill, and stored by Save as
	/// Skill.GetSkillAsString text.
	/// </summary>
	Skill skill;

	public Player(int pPlayerId, string pGameId, string pName, int pBoyfriendId, string pPurchasedItems, string pWearingItems, string pProfilePicURL, Skill pSkill, int pTitleSkill)
	{
		playerId = pPlayerId;
		GameId = pGameId;
		Name = pName;
		CurrentBoyfriendId = pBoyfriendId;
		owningItems = Items.stringToItemList(pPurchasedItems);
		wearingItems = Items.stringToItemList(pWearingItems);
		ProfilePicURL = pProfilePicURL;
		skill = pSkill;
		TitleSkill = pTitleSkill;
	}

	public string GameId { get; set; }
	public string Name { get; set; }
	public string ProfilePicURL { get; set; }
	public int CurrentBoyfriendId { get; set; }
	public int TitleSkill { get; set; }
	public int RougeAlpha { get; set; }
	public int EyeShadowAlpha { get; set; }
	public int PlayerDLCVersion { get; set; }
	public int Coins { get; set; }
	public int Gems { get; set; }
	public int Exp { get; set; }
	public int Level { get; set; }
	public int Energy { get; set; }

	/// <summary>
	/// No bounds and no saving: a negative amount spends, as JobScrollListItem does with
	/// GainGems(-gemsToFinish).
	/// </summary>
	public void GainCoins(int amount)
	{
		Coins += amount;
	}

	public void GainGems(int amount)
	{
		Gems += amount;
	}

	public void GainEnergy(int amount)
	{
		Energy += amount;
	}

	public void GainExp(int amount)
	{
		Exp += amount;
		// Level is recomputed on each gain, so afterwards it matches Exp; the new values reach the
		// database only on Save.
		Level = getLevelByExp(Exp);
	}

	/// <summary>
	/// The highest level whose total in ExpTable the exp reaches.
	/// </summary>
	public int getLevelByExp(int exp)
	{
		// Climbs while the next level's total is reached. With totals 0, 100 and 250 at levels 1
		// to 3, exp 120 passes levels 1 and 2 and stops at 3, giving 2. An empty table gives 0,
		// and index 0 is never compared.
		int level = 0;
		while (level + 1 < ExpTable.expTable.Count && exp >= ExpTable.expTable[level + 1])
			level++;
		return level;
	}

	public Skill getSkill()
	{
		return skill;
	}

	public void setSkill(Skill s)
	{
		skill = s;
	}

	public Item wearingItemOfSubcategory(ItemSubcategory subcat)
	{
		foreach (Item i in wearingItems)
		{
			if (i.subCategoryId == subcat.subcategoryid)
				return i;
		}
		return null;
	}

	public bool isWearingItem(Item i)
	{
		// Item does not override Equals, so this matches the same Item object, not another with
		// the same itemId.
		return wearingItems.Contains(i);
	}

	/// <summary>
	/// Wears i in place of the worn item of its subcategory, then takes off what i destroys.
	/// </summary>
	public void wearItem(Item i)
	{
		// Only the first worn item of that subcategory is removed; when there is none, i is simply
		// added.
		Item old = wearingItemOfSubcategory(ItemSubcategories.getSubcategory(i.subCategoryId));
		if (old != null)
			wearingItems.Remove(old);
		wearingItems.Add(i);
		ItemConflicts.Attack(i, this);
		Save();
	}

	/// <summary>
	/// A new main player: a new game id, the default items and looks.
	/// </summary>
	public static Player NewPlayer()
	{
		// 60466176 is 36 to the fifth, and int.MaxValue lies below 36 to the sixth, so the GameID
		// always has six base-36 characters, from 100000 up.
		GameID id = new GameID(UnityEngine.Random.Range(60466176, int.MaxValue));
		// toInt reverses the base-36 conversion, so playerId equals the drawn number; the name is
		// N plus the id, such as N100000.
		Player p = new Player(id.toInt(), id.ID, "N" + id.ID, -1, Globals.DEFAULT_purchasedItems, Globals.DEFAULT_wearingItems, string.Empty, new Skill(new int[] { 1, 0, 0, 0, 0 }), 0);
		p.RougeAlpha = Globals.DEFAULT_rougeAlpha;
		p.EyeShadowAlpha = Globals.DEFAULT_eyeShadowAlpha;
		p.PlayerDLCVersion = Globals.DEFAULT_dlcVersion;
		// Coins, gems, exp and energy stay 0, so the level is what ExpTable gives for 0 exp.
		p.Level = p.getLevelByExp(0);
		return p;
	}

	/// <summary>
	/// Writes the main player (and the Globals flags it keeps) in place of its stored rows.
	/// </summary>
	public void Save()
	{
		DatabaseManager dm = DatabaseManager.SharedManager;
		// Before the database is initialised the call does nothing and nothing is stored.
		if (!dm.IsInitialized)
			return;
		// The savepoint, released at the end, makes SQLite apply the deletes and inserts as one
		// unit; outside a transaction it opens and commits one.
		dm.Execute("SAVEPOINT mainPlayer");
		foreach (string table in new string[] { "Players", "PlayersToItems", "PlayerMeta", "PlayersToSocials" })
			dm.Execute("DELETE FROM " + table + " WHERE playerId = @p0", playerId);
		dm.Execute("INSERT INTO Players (playerId, gameId, playerName, boyfriendId, profilePicURL, skills, titleSkill) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6)",
			playerId, GameId, Name, CurrentBoyfriendId, ProfilePicURL, Skill.GetSkillAsString(skill), TitleSkill);
		dm.Execute("INSERT INTO PlayersToItems (playerId, purchasedItems, wearingItems) VALUES (@p0, @p1, @p2)",
			playerId, Items.itemListToString(owningItems), Items.itemListToString(wearingItems));
		// Every Save writes the mainPlayer marker row that LoadMainPlayer's subquery looks up.
		Dictionary<string, int> meta = new Dictionary<string, int> {
			{ "mainPlayer", 1 }, { "coins", Coins }, { "gems", Gems }, { "exp", Exp }, { "level", Level }, { "energy", Energy },
			{ "rougeAlpha", RougeAlpha }, { "eyeShadowAlpha", EyeShadowAlpha }, { "playerDLCVersion", PlayerDLCVersion },
			{ "isIAP", Globals.isIAP ? 1 : 0 }, { "currentDLCVersion", Globals.currentDLCVersion }, { "apparentDLCVersion", Globals.apparentDLCVersion } };
		foreach (KeyValuePair<string, int> m in meta)
			dm.Execute("INSERT INTO PlayerMeta (playerId, metaKey, intValue, strValue) VALUES (@p0, @p1, @p2, '')", playerId, m.Key, m.Value);
		dm.Execute("INSERT INTO PlayerMeta (playerId, metaKey, intValue, strValue) VALUES (@p0, 'iapRecord', 0, @p1)", playerId, Globals.iapRecord);
		// socialType is stored as the enum name, which LoadMainPlayer parses back.
		foreach (SocialElement s in new SocialElement[] { facebookElement, googlePlusElement, twitterElement })
			dm.Execute("INSERT INTO PlayersToSocials (playerId, socialType, socialId, appearName, loginName, loginPassword) VALUES (@p0, @p1, @p2, @p3, @p4, @p5)",
				playerId, s.socialType.ToString(), s.socialId, s.appearName, s.loginName, s.loginPassword);
		dm.Execute("RELEASE mainPlayer");
	}

	/// <summary>
	/// Reads the stored main player back and sets the Globals flags it keeps; null when none is stored.
	/// </summary>
	public static Player LoadMainPlayer()
	{
		SQLiteDB db = DatabaseManager.SharedManager.db;
		Player p = null;
		// With no mainPlayer meta row the subquery matches nothing, Step fails and null is
		// returned.
		SQLiteQuery q = new SQLiteQuery(db, "SELECT * FROM Players JOIN PlayersToItems USING (playerId) WHERE playerId = (SELECT playerId FROM PlayerMeta WHERE metaKey = 'mainPlayer')");
		if (q.Step())
			p = new Player(q.GetInteger("playerId"), q.GetString("gameId"), q.GetString("playerName"), q.GetInteger("boyfriendId"), q.GetString("purchasedItems"), q.GetString("wearingItems"), q.GetString("profilePicURL"), new Skill(q.GetString("skills")), q.GetInteger("titleSkill"));
		q.Release();
		if (p == null)
			return null;

		q = new SQLiteQuery(db, "SELECT * FROM PlayerMeta WHERE playerId = @p0");
		q.Bind("@p0", p.playerId);
		// Keys outside the switch, such as mainPlayer, are skipped; a key with no row leaves its
		// value as it was.
		while (q.Step())
		{
			int v = q.GetInteger("intValue");
			switch (q.GetString("metaKey"))
			{
				case "coins": p.Coins = v; break;
				case "gems": p.Gems = v; break;
				case "exp": p.Exp = v; break;
				case "level": p.Level = v; break;
				case "energy": p.Energy = v; break;
				case "rougeAlpha": p.RougeAlpha = v; break;
				case "eyeShadowAlpha": p.EyeShadowAlpha = v; break;
				case "playerDLCVersion": p.PlayerDLCVersion = v; break;
				case "isIAP": Globals.isIAP = v == 1; break;
				case "currentDLCVersion": Globals.currentDLCVersion = v; break;
				case "apparentDLCVersion": Globals.apparentDLCVersion = v; break;
				case "iapRecord": Globals.iapRecord = q.GetString("strValue"); break;
			}
		}
		q.Release();

		q = new SQLiteQuery(db, "SELECT * FROM PlayersToSocials WHERE playerId = @p0");
		q.Bind("@p0", p.playerId);
		while (q.Step())
		{
			// Enum.Parse throws when the stored name is not a SocialElement.TYPE member.
			SocialElement.TYPE type = (SocialElement.TYPE)Enum.Parse(typeof(SocialElement.TYPE), q.GetString("socialType"));
			// Any type other than FACEBOOK or GOOGLEPLUS fills twitterElement.
			SocialElement s = type == SocialElement.TYPE.FACEBOOK ? p.facebookElement : type == SocialElement.TYPE.GOOGLEPLUS ? p.googlePlusElement : p.twitterElement;
			s.socialId = q.GetString("socialId");
			s.appearName = q.GetString("appearName");
			s.loginName = q.GetString("loginName");
			s.loginPassword = q.GetString("loginPassword");
		}
		q.Release();
		return p;
	}
}
