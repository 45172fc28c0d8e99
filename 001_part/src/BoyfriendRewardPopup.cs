using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BoyfriendRewardPopup : Popup
{
	public void setBoyfriend(Boyfriend b) { throw new System.NotImplementedException(); }
}
