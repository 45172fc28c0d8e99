using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ClothMatchEndPopup : Popup
{
	public void SetParameters(int pScore, int pCombo) { throw new System.NotImplementedException(); }
}
