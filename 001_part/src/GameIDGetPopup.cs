using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameIDGetPopup : Popup
{
	public void setText(string t) { throw new System.NotImplementedException(); }
}
