/*
 * A popup that keeps the InputNamePopupCallbackInterface passed to SetCallback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InputNamePopup : Popup
{
	public InputNamePopupCallbackInterface callback;

	public void SetCallback(InputNamePopupCallbackInterface c)
	{
		callback = c;
	}
}
