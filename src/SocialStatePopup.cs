/*
 * A popup holding a description, the isErrorPop flag and a social network type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SocialStatePopup : Popup
{
	public string description;
	public bool isErrorPop;
	public SocialNetwork.Type type;
}
