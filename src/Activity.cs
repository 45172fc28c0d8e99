/*
 * Plain data for one activity: its texts, reward id, sort order, gem cost and timing values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Activity
{
	public int activityId;
	public string description;
	public int gemsToFinish;
	public int rewardId;
	public int sortOrder;
	public int timeLeft;
	public int timeRequired;
	public string title;
}
