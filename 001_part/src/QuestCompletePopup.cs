using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class QuestCompletePopup : Popup
{
	public Quest quest;

	public void setQuest(Quest q)
	{
		quest = q;
	}
}
