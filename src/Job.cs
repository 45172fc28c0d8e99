/*
 * A job Activity: its id goes into activityId, alongside level, expiry and skill fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Job : Activity
{
	public Job(int pJobId)
	{
		activityId = pJobId;
	}
	public int expireTime;
	public int levelRequired;
	public string visibleForSkill;
}
