using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SureQuitPopup : Popup
{
	public void SetTargetScene(Scenes s) { throw new System.NotImplementedException(); }
}
