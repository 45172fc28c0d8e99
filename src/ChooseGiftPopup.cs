/*
 * Popup that stores a reward, a list of rewards and an integer type, each through its own setter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ChooseGiftPopup : Popup
{
	public Reward reward;
	public List<Reward> rewards;
	public int type;

	public void setReward(Reward r)
	{
		reward = r;
	}

	public void setRewards(List<Reward> r)
	{
		rewards = r;
	}

	public void setType(int t)
	{
		type = t;
	}
}
