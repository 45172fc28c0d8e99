using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Skill
{
	public static int skillTypes = 5;
	public int[] skill;

	public Skill(params int[] pSkill)
	{
		skill = pSkill;
	}

	/// <summary>
	/// Reads the text GetSkillAsString gives, e.g. "2,0,0,0,0".
	/// </summary>
	public Skill(string pSkill)
	{
		skill = new int[skillTypes];
		string[] parts = pSkill.Split(',');
		for (int i = 0; i < parts.Length; i++)
			skill[i] = int.Parse(parts[i]);
	}

	/// <summary>
	/// Joins the values with commas and no spaces, e.g. "2,0,0,0,0".
	/// </summary>
	public static string GetSkillAsString(Skill s)
	{
		return string.Join(",", s.skill);
	}
}
