/*
 * Holds the table of skill tiers. Each tier carries an ID, a skill type, the skill amount at which
 * it starts, a star colour and a string key. The static constructor builds the full table into
 * initialSkillTiers, and Load copies it into allSkillTiers. Every lookup reads allSkillTiers, so
 * lookups find nothing before Load has run. Type-based lookups filter by skill type, sort by
 * skillAmount, and walk the sorted list to find either the tier an amount has reached or the next
 * tier above it.
 */
using System.Collections.Generic;

public class SkillTable {
	public static List<SkillTier> allSkillTiers = new List<SkillTier> ();
	public static List<SkillTier> initialSkillTiers;

	static SkillTable () {
		allSkillTiers = new List<SkillTier> ();

		List<SkillTier> skillTiers = new List<SkillTier> ();

		// acting
		skillTiers.Add (new SkillTier (1, 0, 1, SkillTier.STARCOLOR.BRONZE, 1, "job0_color1"));
		// Rows are grouped by skill type (0, 1 and 4 here). Within a type, each tier starts at a
		// higher amount than the one before, and the colour changes every five tiers.
		skillTiers.Add (new SkillTier (2, 0, 3, SkillTier.STARCOLOR.BRONZE, 2, "job0_color1"));
		skillTiers.Add (new SkillTier (3, 0, 30, SkillTier.STARCOLOR.BRONZE, 3, "job0_color1"));
		skillTiers.Add (new SkillTier (4, 0, 90, SkillTier.STARCOLOR.BRONZE, 4, "job0_color1"));
		skillTiers.Add (new SkillTier (5, 0, 210, SkillTier.STARCOLOR.BRONZE, 5, "job0_color1"));
		skillTiers.Add (new SkillTier (6, 0, 390, SkillTier.STARCOLOR.SLIVER, 1, "job0_color2"));
		skillTiers.Add (new SkillTier (7, 0, 630, SkillTier.STARCOLOR.SLIVER, 2, "job0_color2"));
		skillTiers.Add (new SkillTier (8, 0, 990, SkillTier.STARCOLOR.SLIVER, 3, "job0_color2"));
		skillTiers.Add (new SkillTier (9, 0, 1350, SkillTier.STARCOLOR.SLIVER, 4, "job0_color2"));
		skillTiers.Add (new SkillTier (10, 0, 1710, SkillTier.STARCOLOR.SLIVER, 5, "job0_color2"));
		skillTiers.Add (new SkillTier (11, 0, 2070, SkillTier.STARCOLOR.GOLD, 1, "job0_color3"));
		skillTiers.Add (new SkillTier (12, 0, 2790, SkillTier.STARCOLOR.GOLD, 2, "job0_color3"));
		skillTiers.Add (new SkillTier (13, 0, 3510, SkillTier.STARCOLOR.GOLD, 3, "job0_color3"));
		skillTiers.Add (new SkillTier (14, 0, 4230, SkillTier.STARCOLOR.GOLD, 4, "job0_color3"));
		skillTiers.Add (new SkillTier (15, 0, 4950, SkillTier.STARCOLOR.GOLD, 5, "job0_color3"));
		skillTiers.Add (new SkillTier (16, 0, 6030, SkillTier.STARCOLOR.DIAMOND, 1, "job0_color4"));
		skillTiers.Add (new SkillTier (17, 0, 7110, SkillTier.STARCOLOR.DIAMOND, 2, "job0_color4"));
		skillTiers.Add (new SkillTier (18, 0, 8190, SkillTier.STARCOLOR.DIAMOND, 3, "job0_color4"));
		skillTiers.Add (new SkillTier (19, 0, 9270, SkillTier.STARCOLOR.DIAMOND, 4, "job0_color4"));
		skillTiers.Add (new SkillTier (20, 0, 10710, SkillTier.STARCOLOR.DIAMOND, 5, "job0_color4"));
	
		// Modeling
		skillTiers.Add (new SkillTier (61, 1, 0, SkillTier.STARCOLOR.BRONZE, 0, "job1_color1"));
		skillTiers.Add (new SkillTier (21, 1, 5, SkillTier.STARCOLOR.BRONZE, 1, "job1_color1"));
		skillTiers.Add (new SkillTier (22, 1, 30, SkillTier.STARCOLOR.BRONZE, 2, "job1_color1"));
		skillTiers.Add (new SkillTier (23, 1, 90, SkillTier.STARCOLOR.BRONZE, 3, "job1_color1"));
		skillTiers.Add (new SkillTier (24, 1, 210, SkillTier.STARCOLOR.BRONZE, 4, "job1_color1"));
		skillTiers.Add (new SkillTier (25, 1, 390, SkillTier.STARCOLOR.BRONZE, 5, "job1_color1"));
		skillTiers.Add (new SkillTier (26, 1, 630, SkillTier.STARCOLOR.SLIVER, 1, "job1_color2"));
		skillTiers.Add (new SkillTier (27, 1, 990, SkillTier.STARCOLOR.SLIVER, 2, "job1_color2"));
		skillTiers.Add (new SkillTier (28, 1, 1350, SkillTier.STARCOLOR.SLIVER, 3, "job1_color2"));
		skillTiers.Add (new SkillTier (29, 1, 1710, SkillTier.STARCOLOR.SLIVER, 4, "job1_color2"));
		skillTiers.Add (new SkillTier (30, 1, 2070, SkillTier.STARCOLOR.SLIVER, 5, "job1_color2"));
		skillTiers.Add (new SkillTier (31, 1, 2790, SkillTier.STARCOLOR.GOLD, 1, "job1_color3"));
		skillTiers.Add (new SkillTier (32, 1, 3510, SkillTier.STARCOLOR.GOLD, 2, "job1_color3"));
		skillTiers.Add (new SkillTier (33, 1, 4230, SkillTier.STARCOLOR.GOLD, 3, "job1_color3"));
		skillTiers.Add (new SkillTier (34, 1, 4950, SkillTier.STARCOLOR.GOLD, 4, "job1_color3"));
		skillTiers.Add (new SkillTier (35, 1, 6030, SkillTier.STARCOLOR.GOLD, 5, "job1_color3"));
		skillTiers.Add (new SkillTier (36, 1, 7110, SkillTier.STARCOLOR.DIAMOND, 1, "job1_color4"));
		skillTiers.Add (new SkillTier (37, 1, 8190, SkillTier.STARCOLOR.DIAMOND, 2, "job1_color4"));
		skillTiers.Add (new SkillTier (38, 1, 9270, SkillTier.STARCOLOR.DIAMOND, 3, "job1_color4"));
		skillTiers.Add (new SkillTier (39, 1, 10710, SkillTier.STARCOLOR.DIAMOND, 4, "job1_color4"));
		skillTiers.Add (new SkillTier (40, 1, 12150, SkillTier.STARCOLOR.DIAMOND, 5, "job1_color4"));

		// singer
		skillTiers.Add (new SkillTier (62, 4, 0, SkillTier.STARCOLOR.BRONZE, 0, "job4_color1"));
		skillTiers.Add (new SkillTier (41, 4, 15, SkillTier.STARCOLOR.BRONZE, 1, "job4_color1"));
		skillTiers.Add (new SkillTier (42, 4, 30, SkillTier.STARCOLOR.BRONZE, 2, "job4_color1"));
		skillTiers.Add (new SkillTier (43, 4, 90, SkillTier.STARCOLOR.BRONZE, 3, "job4_color1"));
		skillTiers.Add (new SkillTier (44, 4, 210, SkillTier.STARCOLOR.BRONZE, 4, "job4_color1"));
		skillTiers.Add (new SkillTier (45, 4, 390, SkillTier.STARCOLOR.BRONZE, 5, "job4_color1"));
		skillTiers.Add (new SkillTier (46, 4, 630, SkillTier.STARCOLOR.SLIVER, 1, "job4_color2"));
		skillTiers.Add (new SkillTier (47, 4, 990, SkillTier.STARCOLOR.SLIVER, 2, "job4_color2"));
		skillTiers.Add (new SkillTier (48, 4, 1350, SkillTier.STARCOLOR.SLIVER, 3, "job4_color2"));
		skillTiers.Add (new SkillTier (49, 4, 1710, SkillTier.STARCOLOR.SLIVER, 4, "job4_color2"));
		skillTiers.Add (new SkillTier (50, 4, 2070, SkillTier.STARCOLOR.SLIVER, 5, "job4_color2"));
		skillTiers.Add (new SkillTier (51, 4, 2790, SkillTier.STARCOLOR.GOLD, 1, "job4_color3"));
		skillTiers.Add (new SkillTier (52, 4, 3510, SkillTier.STARCOLOR.GOLD, 2, "job4_color3"));
		skillTiers.Add (new SkillTier (53, 4, 4230, SkillTier.STARCOLOR.GOLD, 3, "job4_color3"));
		skillTiers.Add (new SkillTier (54, 4, 4950, SkillTier.STARCOLOR.GOLD, 4, "job4_color3"));
		skillTiers.Add (new SkillTier (55, 4, 6030, SkillTier.STARCOLOR.GOLD, 5, "job4_color3"));
		skillTiers.Add (new SkillTier (56, 4, 7110, SkillTier.STARCOLOR.DIAMOND, 1, "job4_color4"));
		skillTiers.Add (new SkillTier (57, 4, 8190, SkillTier.STARCOLOR.DIAMOND, 2, "job4_color4"));
		skillTiers.Add (new SkillTier (58, 4, 9270, SkillTier.STARCOLOR.DIAMOND, 3, "job4_color4"));
		skillTiers.Add (new SkillTier (59, 4, 10710, SkillTier.STARCOLOR.DIAMOND, 4, "job4_color4"));
		skillTiers.Add (new SkillTier (60, 4, 12150, SkillTier.STARCOLOR.DIAMOND, 5, "job4_color4"));

		// Only initialSkillTiers is filled here; allSkillTiers stays empty until Load copies these
		// tiers in.
		initialSkillTiers = skillTiers;
	}

	/// <summary>
	/// Gets the skill tier.
	/// </summary>
	/// <returns>The skill tier.</returns>
	/// <param name="id">Identifier.</param>
	public static SkillTier GetSkillTier (int id) {
		// Returns the first tier with a matching ID, or null; the result is also null before Load
		// has run.
		foreach (SkillTier t in allSkillTiers) {
			if (t.skillTierId == id) {
				return t;
			}
		}
		return null;
	}

	/// <summary>
	/// Gets the all skill tiers of type.
	/// </summary>
	/// <returns>The all skill tiers of type.</returns>
	/// <param name="pSkillType">P skill type.</param>
	public static List<SkillTier> GetAllSkillTiersOfType (int pSkillType) {
		List<SkillTier> result = new List<SkillTier> ();

		foreach (SkillTier t in allSkillTiers) {
			if (t.skillType == pSkillType) {
				result.Add (t);
			}
		}

		// Sorting ascending by skillAmount means GetSkillTier and GetNextSkillTier meet the
		// thresholds from lowest to highest, whatever order the table lists them in.
		result.Sort ( (SkillTier x, SkillTier y) => {
			return x.skillAmount.CompareTo(y.skillAmount);
		});

		return result;
	}
		
	/// <summary>
	/// Gets the skill tier.
	/// </summary>
	/// <returns>The skill tier.</returns>
	/// <param name="pSkillType">Skill type.</param>
	/// <param name="pSkillAmount">Skill amount.</param>
	public static SkillTier GetSkillTier(int pSkillType, int pSkillAmount) {
		// Returns the last tier whose amount is not above pSkillAmount. For type 0, with amounts
		// 1, 3, 30, 90 and so on, an amount of 50 first fails the test at 90 and returns the tier
		// at 30. An amount of exactly 30 also returns that tier, because the test is strictly less
		// than.
		List<SkillTier> tiers = GetAllSkillTiersOfType (pSkillType);

		for (int i = 0; i < tiers.Count; i++) {
			if (pSkillAmount < tiers [i].skillAmount) {
				if (i != 0) {
					return tiers [i - 1];
				} else {
					// An amount below the lowest threshold still gets the first tier; for example,
					// amount 0 for type 0 returns the tier at amount 1.
					return tiers [0];
				}
			}
		}

		// Reached when no threshold exceeds the amount, so 10710 or more for type 0 returns the
		// top tier. A type with no tiers makes this index -1, and the list indexer throws.
		return tiers [tiers.Count - 1];
	}

	/// <summary>
	/// Gets the next skill tier.
	/// </summary>
	/// <returns>The next skill tier.</returns>
	/// <param name="pSkillType">Skill type.</param>
	/// <param name="pSkillAmount">Skill amount.</param>
	public static SkillTier GetNextSkillTier(int pSkillType, int pSkillAmount) {
		List<SkillTier> tiers = GetAllSkillTiersOfType (pSkillType);

		for (int i = 0; i < tiers.Count; i++) {
			// Returns the first tier whose amount is strictly above pSkillAmount; for example,
			// both 30 and 50 for type 0 give the tier at 90. It returns null once the amount
			// reaches the top threshold, or when the type has no tiers.
			if (pSkillAmount < tiers [i].skillAmount) {
				return tiers [i];
			}
		}

		return null;
	}

	/// <summary>
	/// Save this instance.
	/// </summary>
	public static void Save () {
		// no need to save here
	}

	/// <summary>
	/// Load this instance.
	/// </summary>
	public static void Load () {
		// Appends without clearing, so each call adds the whole table again, and both lists hold
		// references to the same SkillTier objects.
		foreach (SkillTier t in initialSkillTiers) {
			allSkillTiers.Add (t);
		}
	}
}
