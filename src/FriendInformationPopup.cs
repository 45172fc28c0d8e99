/*
 * A popup that holds the friend Player passed to setFriend.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FriendInformationPopup : Popup
{
	public Player friend;

	public void setFriend(Player p)
	{
		friend = p;
	}
}
