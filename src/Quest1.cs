/*
 * Quest action that is always available. It opens the closet scene on go, clears flag 1 on start,
 * and counts as finished once flag 1 reads as true.
 */
using UnityEngine;

public class Quest1 : QuestAction
{
	public Quest1()
	{
	}
	
	public override 
	bool AppearRequirement()
	{
		return true;
	}
	
	public override
	bool FinishRequirement()
	{
		return bool.Parse(QuestFlags.GetFlag(1).strValue);
	}
	
	public override 
	void OnQuestGo()
	{
		SceneManager.SharedManager.LoadScene(Scenes.CLOSET, true);
		
	}
	
	public override
	void OnQuestStart()
	{
		QuestFlags.SetFlag(1, false);
	}

	public override
	void OnQuestStop()
	{
	
	}
	
	public override 
	void OnFinishRequirementMeet()
	{
	
	}
}
