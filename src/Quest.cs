/*
 * Holds one quest's state and settings, and links it to a QuestAction looked up by class name and
 * to a Reward looked up by id. StartQuest and StopQuest flip isRunning and call the action's start
 * and stop hooks.
 */
using UnityEngine;


public class Quest : Activity 
{
	public string title = string.Empty;
	public string description = string.Empty;
	
	public bool isRunning;
	public bool isCompleted;
	public bool completedOnce;
	public bool isNew;
	
	public bool canRepeat;
	public bool canSkip;

	public string stringAction;
	public QuestAction action;

	public int sortOrder;
	public int timeRequired;
	public int timeLeft;
	public Reward reward;
	
	public string goToSceneName;
	
	public int gemsToFinish = 2;
	
	public int rewardId = -1;
	
	public Quest(
			int pQuestid,
			int pSortOrder,
			string pTitle,
			string pDescription, 
			bool pRunning,	
			bool pCompleted,
			bool pCompletedOnce,
			bool pNew,
			bool pRepeat,
			bool pSkip,
			string pActionClass,
			string pGoTo,
			int pTimeRequired,
			int pTimeLeft,
			int pGemsToFinish,
			int pRewardId
	)
	{
		activityId = pQuestid;
		sortOrder = pSortOrder;
		title = pTitle;
		description = pDescription;
		isRunning = pRunning;
		isCompleted = pCompleted;
		completedOnce = pCompletedOnce;
		isNew = pNew;
		timeRequired = pTimeRequired;
		timeLeft = pTimeLeft;
		canRepeat = pRepeat;
		canSkip = pSkip;		
		stringAction = pActionClass;
		action = Quests.getAction(pActionClass);
		// This back-reference lets the action reach this quest; a null from getAction would throw
		// here.
		action.quest = this;
		
		goToSceneName = pGoTo;
		
		gemsToFinish = pGemsToFinish;
		
		rewardId = pRewardId;
		reward = Rewards.getReward(pRewardId);
	}
	
	public void StartQuest()
	{
		isRunning = true;
		action.OnQuestStart();
	}
	
	public void ContinueQuest()
	{
		// Only a stopped quest is started, so OnQuestStart is not run again for a quest that is
		// already running.
		if(!isRunning)
			StartQuest();
	}
	
	public void StopQuest()
	{
		isRunning = false;
		action.OnQuestStop();
	}
	
	public void CheckFinish(){
	}
}
