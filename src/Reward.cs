/*
 * Holds one reward's payout and how many more times it can be claimed. claim adds coins, gems,
 * experience, energy, listed items and capped skill points to the main player, then saves the
 * rewards and the player. A remainder of zero grants nothing. A positive remainder counts down by
 * one per claim, and a negative one grants every time without changing.
 */
using System;
using UnityEngine;

public class Reward
{
	public int rewardId;

	public int remainder;

	public int coins;

	public int gems;

	public int exp;

	public int energy;

	public string itemIds;

	/// <summary>
	/// Five skill values, one per skill index walked by claim's loop.
	/// </summary>
	public Skill skills = new Skill(new int[5]);

	public Reward(int pRewardId, int pRemainder, int pCoins, int pGems, int pExp, int pEnergy, string pItemIds, Skill pSkill)
	{
		rewardId = pRewardId;
		remainder = pRemainder;
		coins = pCoins;
		gems = pGems;
		exp = pExp;
		energy = pEnergy;
		itemIds = pItemIds;
		// Builds a new Skill from the string form of pSkill instead of keeping pSkill itself.
		skills = new Skill(Skill.GetSkillAsString(pSkill));
	}

	/// <summary>
	/// Every field but rewardId keeps its default, so itemIds is null and skills holds five zeros.
	/// </summary>
	public Reward(int pRewardId)
	{
		rewardId = pRewardId;
	}

	public void claim()
	{
		Log.Debug("just claiming");
		if (remainder != 0)
		{
			if (remainder > 0)
			{
				remainder--;
			}
			Globals.mainPlayer.GainCoins(coins);
			Globals.mainPlayer.GainGems(gems);
			Globals.mainPlayer.GainExp(exp);
			Globals.mainPlayer.GainEnergy(energy);
			if (!itemIds.Equals(string.Empty))
			{
				// Items are read as "{id:x|id:y}" or as the comma-separated ids that rewards hold; only
				// the part before each colon is used, and an item already owned is not added twice.
				string[] entries = itemIds.TrimStart('{').TrimEnd('}').Split('|', ',');
				foreach (string entry in entries)
				{
					string[] idAndAmount = entry.Split(':');
					int itemId = int.Parse(idAndAmount[0]);
					if (Items.getItem(itemId) != null)
					{
						if (!Globals.mainPlayer.owningItems.Contains(Items.getItem(itemId)))
						{
							Globals.mainPlayer.owningItems.Add(Items.getItem(itemId));
						}
					}
					else
					{
						Log.Error("no such item");
					}
				}
			}
			Skill skill = Globals.mainPlayer.getSkill();
			for (int j = 0; j < 5; j++)
			{
				int gain = 0;
				// Each index gains only up to the next tier: current 7, next tier amount 10 and
				// reward 5 gives min(3, 5) = 3, reaching 10. With no next tier the gain is 0.
				SkillTier nextSkillTier = SkillTable.GetNextSkillTier(j, Globals.mainPlayer.getSkill().skill[j]);
				if (nextSkillTier != null)
				{
					gain = Mathf.Min(nextSkillTier.skillAmount - Globals.mainPlayer.getSkill().skill[j], skills.skill[j]);
				}
				skill.skill[j] += gain;
			}
			Globals.mainPlayer.setSkill(skill);
		}
		// Both saves run even when remainder was zero and nothing was granted.
		Rewards.Save();
		Globals.mainPlayer.Save();
	}
}
