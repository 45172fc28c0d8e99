/*
 * Runs a quest that asks for one visit to a randomly chosen job. When the quest appears, the id of
 * that job is stored in quest flag 11, and the quest counts as finished once flag 12 reaches 1.
 * The description, progress and reward text all look up the job in flag 11, so that flag must be
 * nonzero before they are read. Stopping or finishing the quest clears both flags.
 */
using UnityEngine;
using System.Linq;

/// <summary>
/// Quest24 Class controls the information and behaviour of the Quest24.
/// The Quest24 information (such as description) is stored in the configurations file.
/// </summary>
public class Quest24 : QuestAction
{
	public Quest24 ()
	{
	}
	
	#region implemented abstract members of QuestAction
	
	
	/// <summary>
	/// “Q1: jobs visited once” 
	/// </summary>
	public override bool AppearRequirement ()
	{
		// The quest stays hidden while quest 125 or quest 126 is current.
		if (Quests.currentQuests.Contains(Quests.GetQuest(125)))
		{
			return false;
		}
		else if (Quests.currentQuests.Contains(Quests.GetQuest(126)))
		{
			return false;
		}
		
		// A job is chosen only while flag 11 is 0, so an earlier choice is kept until stop or
		// finish resets it.
		if (QuestFlags.GetFlag(11).intValue == 0)
		{
			Job tmpJob = Jobs.getRandomJob();
			if (tmpJob != null) QuestFlags.SetFlag(11, tmpJob.activityId);
		}
		
		// If getRandomJob returned null, flag 11 is still 0 and the quest does not appear.
		if (QuestFlags.GetFlag(11).intValue == 0) return false;
		return true;
	}
	
	
	public override bool FinishRequirement ()
	{
		return (QuestFlags.GetFlag(12).intValue >= 1);
	}
	
	
	public override void OnQuestGo ()
	{
		SceneManager.SharedManager.LoadScene(Scenes.JOB, true);
	}
	
	
	public override void OnQuestStart ()
	{
		// Only the counter is reset here; the job stored in flag 11 is kept.
		QuestFlags.SetFlag(12, 0);
	}
	
	
	public override void OnQuestStop ()
	{
		QuestFlags.SetFlag(11, 0);
		QuestFlags.SetFlag(12, 0);
	}
	
	
	public override void OnFinishRequirementMeet ()
	{
		QuestFlags.SetFlag(11, 0);
		QuestFlags.SetFlag(12, 0);
	}
	
	
	public override string GetQuestDescription ()
	{
		// int.Parse throws if visibleForSkill is not numeric.
		return (Language.Get(quest.description)
			.Replace("%1", getTimeStringBySeconds(Jobs.getJob(QuestFlags.GetFlag(11).intValue).timeRequired))
			.Replace("%2", Language.Get("job_job" + int.Parse(Jobs.getJob(QuestFlags.GetFlag(11).intValue).visibleForSkill)))
			.Replace("%3", "1"));
	}
	
	
	public override string GetQuestProgress ()
	{
		return (QuestFlags.GetFlag(12).intValue + "/1");
	}
	
	
	public override Reward GetQuestReward ()
	{
		// The reward is half of the job's own reward, cut toward zero by the int casts: 25 coins
		// gives 12.
		float rate = 0.5f;
		Reward r = new Reward(999, -1, 0, 0, 0, 0, string.Empty, new Skill(new int[5]));
		Reward t = Rewards.getReward(Jobs.getJob(QuestFlags.GetFlag(11).intValue).rewardId);
		r.coins = (int) (t.coins*rate);
		r.gems = (int) (t.gems*rate);
		r.exp = (int) (t.exp*rate);
		r.energy = (int) (t.energy*rate);
		return r;
	}
	
	
	private string getTimeStringBySeconds(int sec)
	{
		// Integer division drops the remainder, so 3599 seconds gives "59 mins" and 5400 seconds
		// gives "1 hours".
		if (sec < 3600)
		{
			int mins = sec/60;
			return mins + " " + Language.Get("quest_mins");
		}
		else
		{
			int hours = sec/3600;
			return hours + " " + Language.Get("quest_hours");
		}
	}
	
	#endregion
}
