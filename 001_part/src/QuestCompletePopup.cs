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
	public Reward reward;

	public void setQuest(Quest q)
	{
		quest = q;
		// Taken now: completing the quest right after clears the flags some rewards are read from.
		reward = q.action.GetQuestReward();
	}

	// The collect button.
	public void OnCollectClicked()
	{
		reward.claim();
		Hide();
	}
}
