using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A player's text id: the player number written in base 36 (digits then capital letters).
/// </summary>
public class GameID
{
	const string digits = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";

	public GameID(string gameId)
	{
		ID = gameId;
	}

	public GameID(int playerId)
	{
		string s = string.Empty;
		do
		{
			s = digits[playerId % 36] + s;
			playerId /= 36;
		} while (playerId > 0);
		ID = s;
	}

	public string ID { get; set; }

	public int toInt()
	{
		int n = 0;
		foreach (char c in ID.ToUpperInvariant())
			n = n * 36 + digits.IndexOf(c);
		return n;
	}
}
