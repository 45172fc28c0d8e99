/*
 * Popup carrying a social network type and a social info table.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DetectNewUserPopup : Popup
{
	public Hashtable socialInfo;
	public SocialNetwork.Type type;
}
