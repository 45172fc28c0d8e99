using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FlirtCompletePopup : Popup
{
	public void setBoyfriend(Boyfriend b) { throw new System.NotImplementedException(); }
}
