using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FriendInformationPopup : Popup
{
	public void setFriend(Player p) { throw new System.NotImplementedException(); }
}
