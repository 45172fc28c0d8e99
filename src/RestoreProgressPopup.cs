/*
 * A popup holding a social network type, an isNewUser flag and user info.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RestoreProgressPopup : Popup
{
	public bool isNewUser;
	public SocialNetwork.Type socialType;
	public Hashtable userInfo;
}
