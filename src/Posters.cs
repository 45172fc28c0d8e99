/*
 * Keeps the posters in the static postersList and mirrors it to the Posters table. Load rebuilds
 * the list from every row, and Save wipes the table and then inserts each entry. Edits to the list
 * reach the database only when Save runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The street's posters, as the server last listed them (the Posters table).
/// </summary>
public class Posters
{
	public static List<Poster> postersList = new List<Poster>();

	/// <summary>
	/// Replaces the saved list with postersList.
	/// </summary>
	public static void Save()
	{
		// Deleting first makes the table hold exactly the list: a poster dropped from the list is
		// gone, none is doubled, and an empty list leaves the table empty.
		DatabaseManager.SharedManager.Execute("DELETE FROM Posters");
		foreach (Poster p in postersList)
			DatabaseManager.SharedManager.Execute("INSERT INTO Posters (posterId, period, probability, redirectScene, rewardId, posterURL, posterLocation, dlcId) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7)",
				p.posterId, p.period, p.probability, p.redirectScene, p.rewardId, p.posterURL, p.posterLocation, p.dlcId);
	}

	public static void Load()
	{
		// This is a new list rather than a Clear, so code still holding the old list keeps its old
		// entries.
		postersList = new List<Poster>();
		SQLiteQuery q = new SQLiteQuery(DatabaseManager.SharedManager.db, "SELECT * FROM Posters");
		while (q.Step())
			postersList.Add(new Poster(q.GetInteger("posterId"), q.GetString("period"), q.GetInteger("probability"), q.GetString("redirectScene"),
				q.GetInteger("rewardId"), q.GetString("posterURL"), q.GetInteger("posterLocation"), q.GetInteger("dlcId")));
		q.Release();
	}
}
