/*
 * Popup that only stores the boyfriend passed to setBoyfriend.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BoyfriendRewardPopup : Popup
{
	public Boyfriend boyfriend;

	public void setBoyfriend(Boyfriend b)
	{
		boyfriend = b;
	}
}
