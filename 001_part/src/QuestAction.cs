using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class QuestAction
{
	public Quest quest;
	public abstract bool AppearRequirement();
	public abstract bool FinishRequirement();
	public virtual string GetQuestDescription() { throw new System.NotImplementedException(); }
	public virtual string GetQuestProgress() { throw new System.NotImplementedException(); }
	public virtual Reward GetQuestReward() { throw new System.NotImplementedException(); }
	public abstract void OnFinishRequirementMeet();
	public abstract void OnQuestGo();
	public abstract void OnQuestStart();
	public abstract void OnQuestStop();
}
