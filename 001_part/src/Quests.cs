using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class Quests
{
	public static List<Quest> currentQuests;
	public static Quest GetQuest(int id) { throw new System.NotImplementedException(); }
	public static QuestAction getAction(string actionClass) { throw new System.NotImplementedException(); }
}
