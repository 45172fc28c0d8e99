/*
 * Two callbacks, each given a popup's GameObject: one for hiding it, one for showing it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public interface PopupManagerCallbackInterface
{
	void OnPopupManagerHidePopup(GameObject popup);
	void OnPopupManagerShowPopup(GameObject popup);
}
