using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LevelUpPopup : Popup
{
	public void setReward(Reward r) { throw new System.NotImplementedException(); }
}
