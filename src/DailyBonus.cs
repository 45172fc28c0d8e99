/*
 * Hands out a fixed cycle of daily rewards, picked by day number from five Reward entries that all
 * use id 999 and are built once when the class loads.
 */
using System.Collections.Generic;

public class DailyBonus {
	/// <summary>
	/// Must equal the number of entries in bonusList.
	/// </summary>
	public static readonly int cycleLength = 5;
	
	private static List<Reward> bonusList = new List<Reward>{
		new Reward (
			999,
			-1,
			1000,
			0,
			0,
			0,
			string.Empty,
			new Skill (new int[]{ 0, 0, 0, 0, 0 })),
		new Reward (
			999,
			-1,
			2000,
			0,
			0,
			0,
			string.Empty,
			new Skill (new int[]{ 0, 0, 0, 0, 0 })),
		new Reward (
			999,
			-1,
			3000,
			0,
			0,
			0,
			string.Empty,
			new Skill (new int[]{ 0, 0, 0, 0, 0 })),
		new Reward (
			999,
			-1,
			4000,
			0,
			0,
			0,
			string.Empty,
			new Skill (new int[]{ 0, 0, 0, 0, 0 })),
		new Reward (
			999,
			-1,
			0,
			20,
			0,
			0,
			string.Empty,
			new Skill (new int[]{ 0, 0, 0, 0, 0 })),
		};
	
	public DailyBonus () {
		
	}
	/// <summary>
	/// Bonuses repeat every cycleLength days; the day param starts at 1.
	/// </summary>
	public static Reward getRewardOfDay (int d) {
		// d must be at least 1: day 7 gives (7 - 1) % 5 = 1, the second entry, while d = 0 gives
		// index -1 and the list throws.
		return bonusList[(d - 1) % cycleLength];
	}
}
