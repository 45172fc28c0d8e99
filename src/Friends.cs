/*
 * Holds the player's friends as a static in-memory list of Player objects and copies them to and
 * from the SQLite tables Players, PlayersToItems, PlayerMeta and PlayersToSocials. Load clears the
 * list, reads the player rows, then fills each friend's items, look values and social links from
 * the other tables. Save walks the list and, for each friend, hands one SELECT plus an update list
 * and an insert list to DatabaseManager.UpdateOrInsert. The Hashtable form of AddFriend builds a
 * Player from server fields and passes it to the Player form. That form replaces any entry with
 * the same playerId and then saves every friend again.
 */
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

	/// <summary>
	/// Load clears and refills this list, AddFriend replaces entries by playerId and appends, and
	/// Save writes each entry out in list order.
	/// </summary>
	public static List<Player> friends = new List<Player>();

	/// <summary>
	/// Doubles single quotes so text fits inside a single-quoted SQL literal; null passes through.
	/// </summary>
	private static string EscapeSql(string value)
	{
		// For example it's becomes it''s, which SQL reads back as it's.
		return value == null ? null : value.Replace("'", "''");
	}

	public static void Save()
	{
		// Nothing is written while the database is not initialized; the in-memory list is left as
		// is, so a later Save call still writes it.
		if (!DatabaseManager.SharedManager.IsInitialized)
		{
			return;
		}
		foreach (Player friend in Friends.friends)
		{
			// A friend row is matched by gameId, while the updates below are keyed on playerId, so
			// both must identify the same player.
			string selectStatement = "SELECT * FROM Players WHERE gameId = '" + Friends.EscapeSql(friend.GameId) + "'";
			List<string> updateStatements = new List<string>();
			// boyfriendId, titleSkill and playerId are numbers concatenated directly, so only the
			// text fields go through EscapeSql.
			updateStatements.Add(string.Concat(new object[]
			{
				"UPDATE Players SET  gameId = '",
				Friends.EscapeSql(friend.GameId),
				"', playerName = '",
				Friends.EscapeSql(friend.Name),
				"', boyfriendId = '",
				friend.CurrentBoyfriendId,
				"', profilePicURL = '",
				Friends.EscapeSql(friend.ProfilePicURL),
				"', skills = '",
				Friends.EscapeSql(Skill.GetSkillAsString(friend.getSkill())),
				"', titleSkill = '",
				friend.TitleSkill,
				"' WHERE playerId = ",
				friend.playerId
			}));
			// Items.itemListToString flattens each item list to one string, and Load turns it back
			// with Items.stringToItemList, so the two formats must match.
			updateStatements.Add(string.Concat(new object[]
			{
				"UPDATE PlayersToItems SET  purchasedItems = '",
				Friends.EscapeSql(Items.itemListToString(friend.owningItems)),
				"', wearingItems = '",
				Friends.EscapeSql(Items.itemListToString(friend.wearingItems)),
				"' WHERE playerId = ",
				friend.playerId
			}));
			// Each look setting is its own PlayerMeta row keyed by playerId and metaKey; the
			// update changes nothing if that row is missing.
			updateStatements.Add(string.Concat(new object[]
			{
				"UPDATE PlayerMeta SET   intValue = ",
				friend.RougeAlpha,
				" WHERE playerId = ",
				friend.playerId,
				" AND metaKey = 'rougeAlpha'"
			}));
			updateStatements.Add(string.Concat(new object[]
			{
				"UPDATE PlayerMeta SET   intValue = ",
				friend.EyeShadowAlpha,
				" WHERE playerId = ",
				friend.playerId,
				" AND metaKey = 'eyeShadowAlpha'"
			}));
			updateStatements.Add(string.Concat(new object[]
			{
				"UPDATE PlayerMeta SET   intValue = ",
				friend.PlayerDLCVersion,
				" WHERE playerId = ",
				friend.playerId,
				" AND metaKey = 'playerDLCVersion'"
			}));
			// Each network has its own PlayersToSocials row told apart by socialType; these type
			// strings must match the ones Load compares against.
			updateStatements.Add(string.Concat(new object[]
			{
				"UPDATE PlayersToSocials SET   socialId = '",
				Friends.EscapeSql(friend.facebookElement.socialId),
				"' ,appearName = '",
				Friends.EscapeSql(friend.facebookElement.appearName),
				"' WHERE playerId = ",
				friend.playerId,
				" AND socialType = 'FACEBOOK' "
			}));
			updateStatements.Add(string.Concat(new object[]
			{
				"UPDATE PlayersToSocials SET   socialId = '",
				Friends.EscapeSql(friend.googlePlusElement.socialId),
				"' ,appearName = '",
				Friends.EscapeSql(friend.googlePlusElement.appearName),
				"' WHERE playerId = ",
				friend.playerId,
				" AND socialType = 'GOOGLEPLUS' "
			}));
			// Only the TWITTER row also stores loginName and loginPassword; the other two networks
			// keep just socialId and appearName.
			updateStatements.Add(string.Concat(new object[]
			{
				"UPDATE PlayersToSocials SET   socialId = '",
				Friends.EscapeSql(friend.twitterElement.socialId),
				"' ,appearName = '",
				Friends.EscapeSql(friend.twitterElement.appearName),
				"' ,loginName = '",
				Friends.EscapeSql(friend.twitterElement.loginName),
				"' ,loginPassword = '",
				Friends.EscapeSql(friend.twitterElement.loginPassword),
				"' WHERE playerId = ",
				friend.playerId,
				" AND socialType = 'TWITTER' "
			}));
			// The update list runs when the SELECT finds the player, otherwise the insert list
			// creates the player and every linked row.
			List<string> insertStatements = new List<string>();
			// The insert list mirrors the update list table by table: one Players row, one
			// PlayersToItems row, three PlayerMeta rows and three PlayersToSocials rows, eight
			// statements each way.
			insertStatements.Add(string.Concat(new object[]
			{
				"INSERT INTO Players (playerId, gameId, playerName, boyfriendId, profilePicURL, skills, titleSkill) VALUES ( ",
				friend.playerId,
				",'",
				Friends.EscapeSql(friend.GameId),
				"','",
				Friends.EscapeSql(friend.Name),
				"',",
				friend.CurrentBoyfriendId,
				",'",
				Friends.EscapeSql(friend.ProfilePicURL),
				"','",
				Friends.EscapeSql(Skill.GetSkillAsString(friend.getSkill())),
				"',",
				friend.TitleSkill,
				")"
			}));
			insertStatements.Add(string.Concat(new object[]
			{
				"INSERT INTO PlayersToItems (playerId, purchasedItems, wearingItems) VALUES ( ",
				friend.playerId,
				",'",
				Friends.EscapeSql(Items.itemListToString(friend.owningItems)),
				"','",
				Friends.EscapeSql(Items.itemListToString(friend.wearingItems)),
				"')"
			}));
			// intValue is written as a quoted literal here but unquoted in the update.
			insertStatements.Add(string.Concat(new object[]
			{
				"INSERT INTO PlayerMeta (playerId, intValue, strValue, metaKey) VALUES ( ",
				friend.playerId,
				",'",
				friend.RougeAlpha,
				"','','rougeAlpha')"
			}));
			insertStatements.Add(string.Concat(new object[]
			{
				"INSERT INTO PlayerMeta (playerId, intValue, strValue, metaKey) VALUES ( ",
				friend.playerId,
				",'",
				friend.EyeShadowAlpha,
				"','','eyeShadowAlpha')"
			}));
			// The stored key is playerDLCVersion, the same one Load compares, while the server
			// data read in AddFriend names this value dlcVersion.
			insertStatements.Add(string.Concat(new object[]
			{
				"INSERT INTO PlayerMeta (playerId, intValue, strValue, metaKey) VALUES ( ",
				friend.playerId,
				",'",
				friend.PlayerDLCVersion,
				"','','playerDLCVersion')"
			}));
			insertStatements.Add(string.Concat(new object[]
			{
				"INSERT INTO PlayersToSocials (playerId, socialType, socialId, appearName) VALUES ( ",
				friend.playerId,
				",'FACEBOOK','",
				Friends.EscapeSql(friend.facebookElement.socialId),
				"','",
				Friends.EscapeSql(friend.facebookElement.appearName),
				"')"
			}));
			insertStatements.Add(string.Concat(new object[]
			{
				"INSERT INTO PlayersToSocials (playerId, socialType, socialId, appearName) VALUES ( ",
				friend.playerId,
				",'GOOGLEPLUS','",
				Friends.EscapeSql(friend.googlePlusElement.socialId),
				"','",
				Friends.EscapeSql(friend.googlePlusElement.appearName),
				"')"
			}));
			insertStatements.Add(string.Concat(new object[]
			{
				"INSERT INTO PlayersToSocials (playerId, socialType, socialId, appearName, loginName, loginPassword) VALUES ( ",
				friend.playerId,
				",'TWITTER','",
				Friends.EscapeSql(friend.twitterElement.socialId),
				"','",
				Friends.EscapeSql(friend.twitterElement.appearName),
				"','",
				Friends.EscapeSql(friend.twitterElement.loginName),
				"','",
				Friends.EscapeSql(friend.twitterElement.loginPassword),
				"')"
			}));
			// Runs once per friend, so n friends give n SELECTs, each followed by the eight update
			// or the eight insert statements.
			DatabaseManager.SharedManager.UpdateOrInsert(selectStatement, updateStatements, insertStatements);
		}
	}

	public static void Load()
	{
		// Clearing first makes Load a full replacement, so Player objects from an earlier load or
		// an earlier AddFriend are no longer in the list.
		Friends.friends.Clear();
		// Every stored player except the main player is loaded as a friend.
		SQLiteQuery query = new SQLiteQuery(DatabaseManager.SharedManager.db, "SELECT * FROM Players WHERE gameId != '" + Friends.EscapeSql(Globals.mainPlayer.GameId) + "'");
		while (query.Step())
		{
			Log.Debug("loading a fd");
			// Item strings are passed as empty and the skills text is parsed by Skill; items,
			// looks and socials come from the second pass below.
			Player friend = new Player(query.GetInteger("playerId"), query.GetString("gameId"), query.GetString("playerName"), query.GetInteger("boyfriendId"), string.Empty, string.Empty, query.GetString("profilePicURL"), new Skill(query.GetString("skills")), query.GetInteger("titleSkill"));
			Friends.friends.Add(friend);
		}
		query.Release();
		// Items, looks and social links are read in a second pass, one query per friend per table.
		foreach (Player friend in Friends.friends)
		{
			// Cleared before the query so a friend with no PlayersToItems row ends with empty
			// lists instead of what the constructor set.
			friend.owningItems.Clear();
			friend.wearingItems.Clear();
			query = new SQLiteQuery(DatabaseManager.SharedManager.db, "SELECT * FROM PlayersToItems WHERE playerId = " + friend.playerId);
			while (query.Step())
			{
				// If several item rows exist, the last one read wins.
				friend.owningItems = Items.stringToItemList(query.GetString("purchasedItems"));
				friend.wearingItems = Items.stringToItemList(query.GetString("wearingItems"));
			}
			query.Release();
			// A look value with no PlayerMeta row keeps whatever the Player constructor set.
			query = new SQLiteQuery(DatabaseManager.SharedManager.db, "SELECT * FROM PlayerMeta WHERE playerId = " + friend.playerId);
			while (query.Step())
			{
				if (query.GetString("metaKey").Equals("rougeAlpha"))
				{
					friend.RougeAlpha = query.GetInteger("intValue");
				}
				// Not chained to the rougeAlpha check, so that branch still falls through to the
				// key tests below.
				if (query.GetString("metaKey").Equals("eyeShadowAlpha"))
				{
					friend.EyeShadowAlpha = query.GetInteger("intValue");
				}
				else if (query.GetString("metaKey").Equals("playerDLCVersion"))
				{
					friend.PlayerDLCVersion = query.GetInteger("intValue");
				}
			}
			query.Release();
			query = new SQLiteQuery(DatabaseManager.SharedManager.db, "SELECT * FROM PlayersToSocials WHERE playerId = " + friend.playerId);
			while (query.Step())
			{
				// Rows of any other socialType are ignored, and a network with no row keeps the
				// element's fields as constructed.
				if (query.GetString("socialType").Equals("FACEBOOK"))
				{
					friend.facebookElement.socialId = query.GetString("socialId");
					friend.facebookElement.appearName = query.GetString("appearName");
				}
				if (query.GetString("socialType").Equals("GOOGLEPLUS"))
				{
					friend.googlePlusElement.socialId = query.GetString("socialId");
					friend.googlePlusElement.appearName = query.GetString("appearName");
				}
				if (query.GetString("socialType").Equals("TWITTER"))
				{
					friend.twitterElement.socialId = query.GetString("socialId");
					friend.twitterElement.appearName = query.GetString("appearName");
					friend.twitterElement.loginName = query.GetString("loginName");
					friend.twitterElement.loginPassword = query.GetString("loginPassword");
				}
			}
			query.Release();
		}
	}

	public static Player GetFriend(string gId)
	{
		foreach (Player friend in Friends.friends)
		{
			// Matches on GameId, not playerId, with exact case-sensitive comparison; the first
			// match in list order is returned, or null if none.
			if (friend.GameId.Equals(gId))
			{
				return friend;
			}
		}
		return null;
	}

	/// <summary>
	/// Replaces any friend with the same playerId, then saves the whole list.
	/// </summary>
	public static void AddFriend(Player fd)
	{
		// Removing by playerId before adding leaves one entry for that playerId from this path,
		// and the new object goes to the end of the list; Save then writes every friend, not just
		// this one.
		Friends.friends.RemoveAll((Player dup) => dup.playerId.Equals(fd.playerId));
		Friends.friends.Add(fd);
		Friends.Save();
	}

	/// <summary>
	/// Builds a friend from a server playerMeta, filling defaults for missing fields, e.g. name "N"
	/// plus the gameId and boyfriendId -1.
	/// </summary>
	public static void AddFriend(Hashtable fh)
	{
		// playerId and gameId must be present, and playerId must parse as an int. For example
		// playerId "12", gameId "abc" and no other fields give name "Nabc", boyfriendId -1, the
		// Globals default item strings, a single-space picture URL, skills {1,0,0,0,0} and title
		// 0. The title is read from the key skillTitle.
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
			Hashtable playerMeta = (Hashtable)fh["playerMeta"];
			if (playerMeta != null)
			{
				// Nested entries are keyed by their index as a string, "0", "1" and so on.
				for (int i = 0; i < playerMeta.Count; i++)
				{
					// Each indexed entry must be a Hashtable; entries whose metaKey is null or
					// empty are skipped, and unknown keys are ignored.
					Hashtable meta = (Hashtable)playerMeta[string.Empty + i];
					string metaKey = (string)meta["metaKey"];
					if (metaKey != null && !metaKey.Equals(string.Empty))
					{
						if (metaKey.Equals("rougeAlpha"))
						{
							// A present intValue is cast to string and then parsed, so it must be
							// text holding an integer; a missing value falls back to the Globals
							// default.
							player.RougeAlpha = ((meta["intValue"] != null) ? int.Parse((string)meta["intValue"]) : Globals.DEFAULT_rougeAlpha);
						}
						else if (metaKey.Equals("eyeShadowAlpha"))
						{
							player.EyeShadowAlpha = ((meta["intValue"] != null) ? int.Parse((string)meta["intValue"]) : Globals.DEFAULT_eyeShadowAlpha);
						}
						else if (metaKey.Equals("dlcVersion"))
						{
							// The server key dlcVersion fills PlayerDLCVersion, which Save stores
							// under playerDLCVersion.
							player.PlayerDLCVersion = ((meta["intValue"] != null) ? int.Parse((string)meta["intValue"]) : Globals.DEFAULT_dlcVersion);
						}
					}
				}
			}
		}
		if (fh.ContainsKey("playerSocial"))
		{
			Hashtable playerSocial = (Hashtable)fh["playerSocial"];
			if (playerSocial != null)
			{
				for (int j = 0; j < playerSocial.Count; j++)
				{
					Hashtable social = (Hashtable)playerSocial[string.Empty + j];
					// Only socialNetworkId is taken, so appearName and the login fields keep their
					// constructed values for friends added this way.
					string socialId = (string)social["socialNetworkId"];
					string socialType = (string)social["socialNetworkType"];
					// Server names are lower-case ("facebook", "google", "twitter"); other types
					// are ignored, and only the social id is taken.
					if (socialType.Equals("facebook"))
					{
						player.facebookElement.socialId = socialId;
					}
					else if (socialType.Equals("google"))
					{
						player.googlePlusElement.socialId = socialId;
					}
					else if (socialType.Equals("twitter"))
					{
						player.twitterElement.socialId = socialId;
					}
				}
			}
		}
		// Passing the built player to the Player overload means it replaces any friend with the
		// same playerId, and the whole list is saved at once.
		Friends.AddFriend(player);
	}
}
