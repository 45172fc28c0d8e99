using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DLCBetweenPopup : Popup
{
	public Action click;
	public bool isBoundedByLevel;
	public int maxSize;
	public int toDlcId;
}
