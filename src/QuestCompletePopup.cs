using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Tells that a quest is complete; collecting claims the quest's reward for the main player.
/// </summary>
public class QuestCompletePopup : Popup
{
	public Quest quest;

	public void setQuest(Quest q)
	{
		quest = q;
	}

	// The collect button.
	public void OnCollectClicked()
	{
		quest.reward.claim();
		Hide();
	}
}
