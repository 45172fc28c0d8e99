using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InputNamePopup : Popup
{
	public void SetCallback(InputNamePopupCallbackInterface c) { throw new System.NotImplementedException(); }
}
