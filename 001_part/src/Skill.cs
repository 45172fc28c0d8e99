using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Skill
{
	public Skill(int s0, int s1, int s2, int s3, int s4) { }
	public Skill(int[] pSkill) { }
	public Skill(string pSkill) { }
	public static int skillTypes;
	public int[] skill;
	public static string GetSkillAsString(Skill s) { throw new System.NotImplementedException(); }
}
