/*
 * Runs a quest that asks for three visits to a randomly chosen job. It appears only after quest
 * 125 has been completed once, and not while quest 124 or quest 125 is current. The chosen job's
 * id is kept in quest flag 11 and the visit count in flag 12, and the quest finishes when flag 12
 * reaches 3. The description, progress text and reward all look up the job through flag 11.
 */
using UnityEngine;
using System.Linq;

/// <summary>
/// Quest26 Class controls the information and behaviour of the Quest26.
/// The Quest26 information (such as description) is stored in the configurations file.
/// </summary>
public class Quest26 : QuestAction
{
	public Quest26 ()
	{
	}
	
	#region implemented abstract members of QuestAction
	
	/// <summary>
	/// “Q2: Visit jobs 3 times”  
	/// </summary>
	public override bool AppearRequirement ()
	{
		if (Quests.currentQuests.Contains(Quests.GetQuest(124)))
		{
			return false;
		}
		else if (Quests.currentQuests.Contains(Quests.GetQuest(125)))
		{
			return false;
		}
		
		// Quest 125 must have been completed at least once before this quest can appear.
		if (!Quests.GetQuest(125).completedOnce)
		{
			return false;
		}
		
		// A new job is chosen only while flag 11 is 0; a null result from getRandomJob leaves it
		// at 0, which hides the quest below.
		if (QuestFlags.GetFlag(11).intValue == 0)
		{
			Job tmpJob = Jobs.getRandomJob();
			if (tmpJob != null) QuestFlags.SetFlag(11, tmpJob.activityId);
		}
		
		if (QuestFlags.GetFlag(11).intValue == 0) return false;
			
		return true;
	}
	
	
	public override bool FinishRequirement ()
	{
		return (QuestFlags.GetFlag(12).intValue >= 3);
	}
	
	
	public override void OnQuestGo ()
	{
		SceneManager.SharedManager.LoadScene(Scenes.JOB, true);
	}
	
	
	public override void OnQuestStart ()
	{
		// The counter starts at 0, and the job chosen during the appearance check is kept.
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
		// %3 is the target count of 3, which must match the count in FinishRequirement and
		// GetQuestProgress.
		return (Language.Get(quest.description)
			.Replace("%1", getTimeStringBySeconds(Jobs.getJob(QuestFlags.GetFlag(11).intValue).timeRequired))
			.Replace("%2", Language.Get("job_job" + int.Parse(Jobs.getJob(QuestFlags.GetFlag(11).intValue).visibleForSkill)))
			.Replace("%3", "3"));
	}
	
	
	public override string GetQuestProgress ()
	{
		return (QuestFlags.GetFlag(12).intValue + "/3");
	}
	
	
	public override Reward GetQuestReward ()
	{
		// The reward is one and a half times the job's reward, cut toward zero by the int casts:
		// 25 coins gives 37.
		float rate = 1.5f;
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
		// Times under an hour are shown in whole minutes and longer ones in whole hours: 7000
		// seconds gives "1 hours".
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
