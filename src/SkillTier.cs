/*
 * One skill tier as plain data: an id, a skill type, an amount and its text, each set once by the
 * constructor. STARCOLOR lists four star colours.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SkillTier
{
	public SkillTier(int pSkillTierId, int pSkillType, int pSkillAmount, STARCOLOR pStarColor, int pStars, string pSkillTierString)
	{
		skillTierId = pSkillTierId;
		skillType = pSkillType;
		skillAmount = pSkillAmount;
		skillTierString = pSkillTierString;
	}
	public int skillAmount;
	public int skillTierId;
	public string skillTierString;
	public int skillType;
	public enum STARCOLOR
	{
		BRONZE,
		DIAMOND,
		GOLD,
		SLIVER,
	}
}
