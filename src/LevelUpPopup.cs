/*
 * A popup that holds the Reward passed to setReward.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LevelUpPopup : Popup
{
	public Reward reward;

	public void setReward(Reward r)
	{
		reward = r;
	}
}
