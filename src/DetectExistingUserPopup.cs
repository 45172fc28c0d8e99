/*
 * Popup carrying a social network type and that user's info table.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DetectExistingUserPopup : Popup
{
	public SocialNetwork.Type type;
	public Hashtable userInfo;
}
