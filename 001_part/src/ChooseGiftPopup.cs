using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ChooseGiftPopup : Popup
{
	public void setReward(Reward r) { throw new System.NotImplementedException(); }
	public void setRewards(List<Reward> r) { throw new System.NotImplementedException(); }
	public void setType(int t) { throw new System.NotImplementedException(); }
}
