/*
 * A popup that stores the text given to SetText in its text field.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SystemErrorPopup : Popup
{
	public string text;

	public void SetText(string t)
	{
		text = t;
	}
}
