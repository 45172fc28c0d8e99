/*
 * A popup that keeps the Quest given to SetQuest.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class QuestSkipPopup : Popup
{
	public Quest quest;

	public void SetQuest(Quest q)
	{
		quest = q;
	}
}
