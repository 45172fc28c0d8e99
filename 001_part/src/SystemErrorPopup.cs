using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SystemErrorPopup : Popup
{
	public void SetText(string t) { throw new System.NotImplementedException(); }
}
