using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class QuestCompletePopup : Popup
{
	public void setQuest(Quest q) { throw new System.NotImplementedException(); }
}
