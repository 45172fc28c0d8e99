using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class Jobs
{
	public static List<Job> jobsList;
	public static void Save() { throw new System.NotImplementedException(); }
	public static Job getJob(int activityId) { throw new System.NotImplementedException(); }
	public static Job getRandomJob() { throw new System.NotImplementedException(); }
}
