using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class QuestSkipPopup : Popup
{
	public void SetQuest(Quest q) { throw new System.NotImplementedException(); }
}
