using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Keeps the player's friends in memory and mirrors them to the player tables in the database.
/// </summary>
public class Friends
{
	public Friends()
	{
	}

	public static List<Player> friends = new List<Player>();

	/// <summary>
	/// Doubles single quotes so text fits inside a single-quoted SQL literal; null passes through.
	/// </summary>
	private static string EscapeSql(string value)
	{
		return value == null ? null : value.Replace("'", "''");
	}

	public static void Save()
	{
		if (!DatabaseManager.SharedManager.IsInitialized)
		{
			return;
		}
		foreach (Player current in Friends.friends)
		{
			DatabaseManager sharedManager = DatabaseManager.SharedManager;
			// A friend row is matched by gameId, while the updates below are keyed on playerId, so
			// both must identify the same player.
			string text = "SELECT * FROM Players WHERE gameId = '" + Friends.EscapeSql(current.GameId) + "'";
			List<string> list = new List<string>();
			list.Add(string.Concat(new object[]
			{
				"UPDATE Players SET  gameId = '",
				Friends.EscapeSql(current.GameId),
				"', playerName = '",
				Friends.EscapeSql(current.Name),
				"', boyfriendId = '",
				current.CurrentBoyfriendId,
				"', profilePicURL = '",
				Friends.EscapeSql(current.ProfilePicURL),
				"', skills = '",
				Friends.EscapeSql(Skill.GetSkillAsString(current.getSkill())),
				"', titleSkill = '",
				current.TitleSkill,
				"' WHERE playerId = ",
				current.playerId
			}));
			list.Add(string.Concat(new object[]
			{
				"UPDATE PlayersToItems SET  purchasedItems = '",
				Friends.EscapeSql(Items.itemListToString(current.owningItems)),
				"', wearingItems = '",
				Friends.EscapeSql(Items.itemListToString(current.wearingItems)),
				"' WHERE playerId = ",
				current.playerId
			}));
			// Each look setting is its own PlayerMeta row keyed by playerId and metaKey; the
			// update changes nothing if that row is missing.
			list.Add(string.Concat(new object[]
			{
				"UPDATE PlayerMeta SET   intValue = ",
				current.RougeAlpha,
				" WHERE playerId = ",
				current.playerId,
				" AND metaKey = 'rougeAlpha'"
			}));
			list.Add(string.Concat(new object[]
			{
				"UPDATE PlayerMeta SET   intValue = ",
				current.EyeShadowAlpha,
				" WHERE playerId = ",
				current.playerId,
				" AND metaKey = 'eyeShadowAlpha'"
			}));
			list.Add(string.Concat(new object[]
			{
				"UPDATE PlayerMeta SET   intValue = ",
				current.PlayerDLCVersion,
				" WHERE playerId = ",
				current.playerId,
				" AND metaKey = 'playerDLCVersion'"
			}));
			list.Add(string.Concat(new object[]
			{
				"UPDATE PlayersToSocials SET   socialId = '",
				Friends.EscapeSql(current.facebookElement.socialId),
				"' ,appearName = '",
				Friends.EscapeSql(current.facebookElement.appearName),
				"' WHERE playerId = ",
				current.playerId,
				" AND socialType = 'FACEBOOK' "
			}));
			list.Add(string.Concat(new object[]
			{
				"UPDATE PlayersToSocials SET   socialId = '",
				Friends.EscapeSql(current.googlePlusElement.socialId),
				"' ,appearName = '",
				Friends.EscapeSql(current.googlePlusElement.appearName),
				"' WHERE playerId = ",
				current.playerId,
				" AND socialType = 'GOOGLEPLUS' "
			}));
			list.Add(string.Concat(new object[]
			{
				"UPDATE PlayersToSocials SET   socialId = '",
				Friends.EscapeSql(current.twitterElement.socialId),
				"' ,appearName = '",
				Friends.EscapeSql(current.twitterElement.appearName),
				"' ,loginName = '",
				Friends.EscapeSql(current.twitterElement.loginName),
				"' ,loginPassword = '",
				Friends.EscapeSql(current.twitterElement.loginPassword),
				"' WHERE playerId = ",
				current.playerId,
				" AND socialType = 'TWITTER' "
			}));
			// The update list runs when the SELECT finds the player, otherwise the insert list
			// creates the player and every linked row.
			List<string> updateStatements = list;
			list = new List<string>();
			list.Add(string.Concat(new object[]
			{
				"INSERT INTO Players (playerId, gameId, playerName, boyfriendId, profilePicURL, skills, titleSkill) VALUES ( ",
				current.playerId,
				",'",
				Friends.EscapeSql(current.GameId),
				"','",
				Friends.EscapeSql(current.Name),
				"',",
				current.CurrentBoyfriendId,
				",'",
				Friends.EscapeSql(current.ProfilePicURL),
				"','",
				Friends.EscapeSql(Skill.GetSkillAsString(current.getSkill())),
				"',",
				current.TitleSkill,
				")"
			}));
			list.Add(string.Concat(new object[]
			{
				"INSERT INTO PlayersToItems (playerId, purchasedItems, wearingItems) VALUES ( ",
				current.playerId,
				",'",
				Friends.EscapeSql(Items.itemListToString(current.owningItems)),
				"','",
				Friends.EscapeSql(Items.itemListToString(current.wearingItems)),
				"')"
			}));
			// intValue is written as a quoted literal here but unquoted in the update.
			list.Add(string.Concat(new object[]
			{
				"INSERT INTO PlayerMeta (playerId, intValue, strValue, metaKey) VALUES ( ",
				current.playerId,
				",'",
				current.RougeAlpha,
				"','','rougeAlpha')"
			}));
			list.Add(string.Concat(new object[]
			{
				"INSERT INTO PlayerMeta (playerId, intValue, strValue, metaKey) VALUES ( ",
				current.playerId,
				",'",
				current.EyeShadowAlpha,
				"','','eyeShadowAlpha')"
			}));
			list.Add(string.Concat(new object[]
			{
				"INSERT INTO PlayerMeta (playerId, intValue, strValue, metaKey) VALUES ( ",
				current.playerId,
				",'",
				current.PlayerDLCVersion,
				"','','playerDLCVersion')"
			}));
			list.Add(string.Concat(new object[]
			{
				"INSERT INTO PlayersToSocials (playerId, socialType, socialId, appearName) VALUES ( ",
				current.playerId,
				",'FACEBOOK','",
				Friends.EscapeSql(current.facebookElement.socialId),
				"','",
				Friends.EscapeSql(current.facebookElement.appearName),
				"')"
			}));
			list.Add(string.Concat(new object[]
			{
				"INSERT INTO PlayersToSocials (playerId, socialType, socialId, appearName) VALUES ( ",
				current.playerId,
				",'GOOGLEPLUS','",
				Friends.EscapeSql(current.googlePlusElement.socialId),
				"','",
				Friends.EscapeSql(current.googlePlusElement.appearName),
				"')"
			}));
			list.Add(string.Concat(new object[]
			{
				"INSERT INTO PlayersToSocials (playerId, socialType, socialId, appearName, loginName, loginPassword) VALUES ( ",
				current.playerId,
				",'TWITTER','",
				Friends.EscapeSql(current.twitterElement.socialId),
				"','",
				Friends.EscapeSql(current.twitterElement.appearName),
				"','",
				Friends.EscapeSql(current.twitterElement.loginName),
				"','",
				Friends.EscapeSql(current.twitterElement.loginPassword),
				"')"
			}));
			sharedManager.UpdateOrInsert(text, updateStatements, list);
		}
	}

	public static void Load()
	{
		Friends.friends.Clear();
		// Every stored player except the main player is loaded as a friend.
		SQLiteQuery sQLiteQuery = new SQLiteQuery(DatabaseManager.SharedManager.db, "SELECT * FROM Players WHERE gameId != '" + Friends.EscapeSql(Globals.mainPlayer.GameId) + "'");
		while (sQLiteQuery.Step())
		{
			Log.Debug("loading a fd");
			Player item = new Player(sQLiteQuery.GetInteger("playerId"), sQLiteQuery.GetString("gameId"), sQLiteQuery.GetString("playerName"), sQLiteQuery.GetInteger("boyfriendId"), string.Empty, string.Empty, sQLiteQuery.GetString("profilePicURL"), new Skill(sQLiteQuery.GetString("skills")), sQLiteQuery.GetInteger("titleSkill"));
			Friends.friends.Add(item);
		}
		sQLiteQuery.Release();
		// Items, looks and social links are read in a second pass, one query per friend per table.
		foreach (Player current in Friends.friends)
		{
			current.owningItems.Clear();
			current.wearingItems.Clear();
			sQLiteQuery = new SQLiteQuery(DatabaseManager.SharedManager.db, "SELECT * FROM PlayersToItems WHERE playerId = " + current.playerId);
			while (sQLiteQuery.Step())
			{
				// If several item rows exist, the last one read wins.
				current.owningItems = Items.stringToItemList(sQLiteQuery.GetString("purchasedItems"));
				current.wearingItems = Items.stringToItemList(sQLiteQuery.GetString("wearingItems"));
			}
			sQLiteQuery.Release();
			sQLiteQuery = new SQLiteQuery(DatabaseManager.SharedManager.db, "SELECT * FROM PlayerMeta WHERE playerId = " + current.playerId);
			while (sQLiteQuery.Step())
			{
				if (sQLiteQuery.GetString("metaKey").Equals("rougeAlpha"))
				{
					current.RougeAlpha = sQLiteQuery.GetInteger("intValue");
				}
				// Not chained to the rougeAlpha check, so that branch still falls through to the
				// key tests below.
				if (sQLiteQuery.GetString("metaKey").Equals("eyeShadowAlpha"))
				{
					current.EyeShadowAlpha = sQLiteQuery.GetInteger("intValue");
				}
				else if (sQLiteQuery.GetString("metaKey").Equals("playerDLCVersion"))
				{
					current.PlayerDLCVersion = sQLiteQuery.GetInteger("intValue");
				}
			}
			sQLiteQuery.Release();
			sQLiteQuery = new SQLiteQuery(DatabaseManager.SharedManager.db, "SELECT * FROM PlayersToSocials WHERE playerId = " + current.playerId);
			while (sQLiteQuery.Step())
			{
				if (sQLiteQuery.GetString("socialType").Equals("FACEBOOK"))
				{
					current.facebookElement.socialId = sQLiteQuery.GetString("socialId");
					current.facebookElement.appearName = sQLiteQuery.GetString("appearName");
				}
				if (sQLiteQuery.GetString("socialType").Equals("GOOGLEPLUS"))
				{
					current.googlePlusElement.socialId = sQLiteQuery.GetString("socialId");
					current.googlePlusElement.appearName = sQLiteQuery.GetString("appearName");
				}
				if (sQLiteQuery.GetString("socialType").Equals("TWITTER"))
				{
					current.twitterElement.socialId = sQLiteQuery.GetString("socialId");
					current.twitterElement.appearName = sQLiteQuery.GetString("appearName");
					current.twitterElement.loginName = sQLiteQuery.GetString("loginName");
					current.twitterElement.loginPassword = sQLiteQuery.GetString("loginPassword");
				}
			}
			sQLiteQuery.Release();
		}
	}

	public static Player GetFriend(string gId)
	{
		foreach (Player current in Friends.friends)
		{
			if (current.GameId.Equals(gId))
			{
				return current;
			}
		}
		return null;
	}

	/// <summary>
	/// Replaces any friend with the same playerId, then saves the whole list.
	/// </summary>
	public static void AddFriend(Player fd)
	{
		Friends.friends.RemoveAll((Player dup) => dup.playerId.Equals(fd.playerId));
		Friends.friends.Add(fd);
		Friends.Save();
	}

	/// <summary>
	/// Builds a friend from a server hashtable, filling defaults for missing fields, e.g. name "N"
	/// plus the gameId and boyfriendId -1.
	/// </summary>
	public static void AddFriend(Hashtable fh)
	{
		Player player = new Player(int.Parse(fh["playerId"].ToString()), fh["gameId"].ToString(), (fh["playerName"] == null) ? ("N" + fh["gameId"].ToString()) : fh["playerName"].ToString(), (fh["boyfriendId"] != null) ? int.Parse(fh["boyfriendId"].ToString()) : -1, (fh["purchasedItems"] != null) ? fh["purchasedItems"].ToString() : Globals.DEFAULT_purchasedItems, (fh["wearingItems"] != null) ? fh["wearingItems"].ToString() : Globals.DEFAULT_wearingItems, " ", (fh["skills"] != null) ? new Skill(fh["skills"].ToString()) : new Skill(new int[]
		{
			1,
			0,
			0,
			0,
			0
		}), (fh["skillTitle"] != null) ? int.Parse(fh["skillTitle"].ToString()) : 0);
		if (fh.ContainsKey("playerMeta"))
		{
			Hashtable hashtable = (Hashtable)fh["playerMeta"];
			if (hashtable != null)
			{
				// Nested entries are keyed by their index as a string, "0", "1" and so on.
				for (int i = 0; i < hashtable.Count; i++)
				{
					Hashtable hashtable2 = (Hashtable)hashtable[string.Empty + i];
					string text = (string)hashtable2["metaKey"];
					if (text != null && !text.Equals(string.Empty))
					{
						if (text.Equals("rougeAlpha"))
						{
							player.RougeAlpha = ((hashtable2["intValue"] != null) ? int.Parse((string)hashtable2["intValue"]) : Globals.DEFAULT_rougeAlpha);
						}
						else if (text.Equals("eyeShadowAlpha"))
						{
							player.EyeShadowAlpha = ((hashtable2["intValue"] != null) ? int.Parse((string)hashtable2["intValue"]) : Globals.DEFAULT_eyeShadowAlpha);
						}
						else if (text.Equals("dlcVersion"))
						{
							player.PlayerDLCVersion = ((hashtable2["intValue"] != null) ? int.Parse((string)hashtable2["intValue"]) : Globals.DEFAULT_dlcVersion);
						}
					}
				}
			}
		}
		if (fh.ContainsKey("playerSocial"))
		{
			Hashtable hashtable3 = (Hashtable)fh["playerSocial"];
			if (hashtable3 != null)
			{
				for (int j = 0; j < hashtable3.Count; j++)
				{
					Hashtable hashtable4 = (Hashtable)hashtable3[string.Empty + j];
					string value = (string)hashtable4["socialNetworkId"];
					string socialType = (string)hashtable4["socialNetworkType"];
					// Server names are lower-case ("facebook", "google", "twitter"); other types
					// are ignored, and only the social id is taken.
					if (socialType.Equals("facebook"))
					{
						player.facebookElement.socialId = value;
					}
					else if (socialType.Equals("google"))
					{
						player.googlePlusElement.socialId = value;
					}
					else if (socialType.Equals("twitter"))
					{
						player.twitterElement.socialId = value;
					}
				}
			}
		}
		Friends.AddFriend(player);
	}
}
