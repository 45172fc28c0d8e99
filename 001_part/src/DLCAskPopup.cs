using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DLCAskPopup : Popup
{
	public bool canCancelQuit;
	public Action no;
	public int type;
	public Action yes;
}
