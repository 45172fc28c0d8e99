/*
 * A popup that stores the string passed to setText in text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InformationPopup : Popup
{
	public string text;

	public void setText(string t)
	{
		text = t;
	}
}
