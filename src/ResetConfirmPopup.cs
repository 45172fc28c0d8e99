/*
 * A popup that adds only one public number, floor, to Popup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ResetConfirmPopup : Popup
{
	public int floor;
}
