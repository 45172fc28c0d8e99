using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class JobScrollListItem : MonoBehaviour
{
	public Job job;

	// Finishing the job at once costs its gems and pays its reward; the job that quest flag 11
	// names counts one more in flag 12.
	public void OnFinishByGemClicked()
	{
		if (Globals.mainPlayer.Gems < job.gemsToFinish)
		{
			PopupManager.ShowNotEnoughCurrencyPopup("gems", job.gemsToFinish, false);
			return;
		}
		Globals.mainPlayer.GainGems(-job.gemsToFinish);
		job.timeLeft = 0;
		Rewards.getReward(job.rewardId).claim();
		if (QuestFlags.GetFlag(11).intValue == job.activityId)
			QuestFlags.SetFlag(12, QuestFlags.GetFlag(12).intValue + 1);
	}
}
