using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DLCCompletePopup : Popup
{
	public Action cancel;
	public Action ok;
}
