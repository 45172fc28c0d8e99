using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FinishByGemPopup : Popup
{
	public Action finishByGemClicked;
	public void setJob(Job j) { throw new System.NotImplementedException(); }
}
