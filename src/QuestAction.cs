/*
 * Per-quest behaviour. Subclasses decide when their quest may appear and when it is finished, and
 * react to its start, go, stop and finish. The description (run through Language.Get) and the
 * reward default to the Quest's own.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class QuestAction
{
	public Quest quest;
	public abstract bool AppearRequirement();
	public abstract bool FinishRequirement();
	public virtual string GetQuestDescription() { return Language.Get(quest.description); }
	public virtual string GetQuestProgress() { return string.Empty; }
	public virtual Reward GetQuestReward() { return quest.reward; }
	public abstract void OnFinishRequirementMeet();
	public abstract void OnQuestGo();
	public abstract void OnQuestStart();
	public abstract void OnQuestStop();
}
