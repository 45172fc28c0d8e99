using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RewardPopup : Popup
{
	public void setReward(Reward r, string description) { throw new System.NotImplementedException(); }
}
