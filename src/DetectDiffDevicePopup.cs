/*
 * Popup that carries a table of server data and nothing else.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DetectDiffDevicePopup : Popup
{
	public Hashtable serverData;
}
