/*
 * Caches the QuestFlags table in a dictionary keyed by flag id. Load refills it from every row,
 * GetFlag hands out a flag, and each SetFlag changes one value and writes that row back at once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Numbered flags the quest actions keep between scenes and runs, one QuestFlags row each.
/// </summary>
public class QuestFlags
{
	static Dictionary<int, QuestFlag> flags = new Dictionary<int, QuestFlag>();

	public static void Load()
	{
		flags.Clear();
		SQLiteQuery qr = new SQLiteQuery(DatabaseManager.SharedManager.db, "SELECT * FROM QuestFlags");
		while (qr.Step())
		{
			QuestFlag f = new QuestFlag();
			f.intValue = qr.GetInteger("intValue");
			f.strValue = qr.GetString("strValue");
			flags[qr.GetInteger("flagId")] = f;
		}
		qr.Release();
	}

	public static QuestFlag GetFlag(int id)
	{
		// An unknown id gets a blank flag (0, "False"). It is cached but only written once a
		// SetFlag saves it.
		if (!flags.ContainsKey(id))
			flags[id] = new QuestFlag();
		return flags[id];
	}

	public static void SetFlag(int id, bool value)
	{
		// Stored through bool.ToString, so the text is "True" or "False".
		GetFlag(id).strValue = value.ToString();
		Save(id);
	}

	public static void SetFlag(int id, int value)
	{
		GetFlag(id).intValue = value;
		Save(id);
	}

	static void Save(int id)
	{
		// Both values go into the replaced row, so setting the bool keeps the int, and the other
		// way round.
		DatabaseManager.SharedManager.Execute("INSERT OR REPLACE INTO QuestFlags (flagId, intValue, strValue) VALUES (@p0, @p1, @p2)", id, flags[id].intValue, flags[id].strValue);
	}
}
