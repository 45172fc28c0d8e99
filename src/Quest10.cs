/*
 * Quest action that appears once quest 106 has been completed. It clears flag 9 on start, counts
 * as finished when flag 9 reads true, and opens the home scene on go.
 */
using UnityEngine;

public class Quest10: QuestAction
{	
	public Quest10 ()
	{
	}
	
	public override
	bool AppearRequirement ()
	{
		//done quest 106
		return Quests.GetQuest(106).completedOnce;
	}
	
	public override
	bool FinishRequirement ()
	{
		return bool.Parse(QuestFlags.GetFlag(9).strValue);
	}
	
	public override
	void OnQuestGo ()
	{
		SceneManager.SharedManager.LoadScene (Scenes.HOME, true);
	}
	
	public override
	void OnQuestStart ()
	{
		QuestFlags.SetFlag(9, false);
	}
	
	public override
	void OnQuestStop ()
	{
		
	}
	
	public override
	void OnFinishRequirementMeet ()
	{
		
	}
}
