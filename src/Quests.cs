using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The quests: a Quests row joined with its Activities row, seeded with one quest per action class.
/// Ids: 106 is the closet quest that 110 waits for, 125 the single job quest that 126 waits for.
/// </summary>
public class Quests
{
	public static List<Quest> questsList = new List<Quest>();
	public static List<Quest> currentQuests = new List<Quest>();
	public static Quest[] initialQuestsList = {
		new Quest(106, 1, "quest_title106", "quest_desc106", false, false, false, true, false, true, "Quest1", "CLOSET", 0, 0, 2, 106),
		new Quest(107, 2, "quest_title107", "quest_desc107", false, false, false, true, true, true, "Quest7", "SHOP", 0, 0, 2, 107),
		new Quest(110, 3, "quest_title110", "quest_desc110", false, false, false, true, false, true, "Quest10", "HOME", 0, 0, 2, 110),
		new Quest(125, 4, "quest_title125", "quest_desc125", false, false, false, true, false, true, "Quest24", "JOB", 0, 0, 2, -1),
		new Quest(126, 5, "quest_title126", "quest_desc126", false, false, false, true, true, true, "Quest26", "JOB", 0, 0, 2, -1),
		new Quest(133, 6, "quest_title133", "quest_desc133", false, false, false, true, false, false, "Quest33", string.Empty, 0, 0, 2, 133)
	};

	public static void Save()
	{
		foreach (Quest q in questsList)
		{
			DatabaseManager.SharedManager.Execute("INSERT OR REPLACE INTO Activities (activityId, sortOrder, title, description, timeRequired, timeLeft, gemsToFinish, rewardId) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7)",
				q.activityId, q.sortOrder, q.title, q.description, q.timeRequired, q.timeLeft, q.gemsToFinish, q.rewardId);
			DatabaseManager.SharedManager.Execute("INSERT OR REPLACE INTO Quests (activityId, isRunning, isCompleted, completedOnce, isNew, canRepeat, canSkip, actionClass, goTo) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8)",
				q.activityId, q.isRunning, q.isCompleted, q.completedOnce, q.isNew, q.canRepeat, q.canSkip, q.stringAction, q.goToSceneName);
		}
	}

	/// <summary>
	/// Loads every quest; the running ones go back into currentQuests without being started again.
	/// </summary>
	public static void Load()
	{
		questsList.Clear();
		currentQuests.Clear();
		SQLiteQuery qr = new SQLiteQuery(DatabaseManager.SharedManager.db, "SELECT * FROM Quests INNER JOIN Activities ON (Quests.activityId = Activities.activityId) ORDER BY sortOrder ASC");
		while (qr.Step())
		{
			Quest q = new Quest(qr.GetInteger("activityId"), qr.GetInteger("sortOrder"), qr.GetString("title"), qr.GetString("description"),
				qr.GetInteger("isRunning") != 0, qr.GetInteger("isCompleted") != 0, qr.GetInteger("completedOnce") != 0, qr.GetInteger("isNew") != 0,
				qr.GetInteger("canRepeat") != 0, qr.GetInteger("canSkip") != 0, qr.GetString("actionClass"), qr.GetString("goTo"),
				qr.GetInteger("timeRequired"), qr.GetInteger("timeLeft"), qr.GetInteger("gemsToFinish"), qr.GetInteger("rewardId"));
			questsList.Add(q);
			if (q.isRunning)
				currentQuests.Add(q);
		}
		qr.Release();
	}

	public static Quest GetQuest(int id)
	{
		foreach (Quest q in questsList)
		{
			if (q.activityId == id)
				return q;
		}
		return null;
	}

	public static QuestAction getAction(string actionClass)
	{
		return (QuestAction)Activator.CreateInstance(Type.GetType(actionClass));
	}

	/// <summary>
	/// Run after each scene load: a quest not running (and not done, unless it repeats) starts when
	/// its action lets it appear; a running quest whose action is finished gets its reward, shows the
	/// complete popup, then is completed and leaves currentQuests.
	/// </summary>
	public static void CheckQuests()
	{
		foreach (Quest q in questsList)
		{
			if (!q.isRunning)
			{
				if ((q.canRepeat || !q.completedOnce) && q.action.AppearRequirement())
				{
					q.isCompleted = false;
					q.StartQuest();
					currentQuests.Add(q);
				}
			}
			else if (q.action.FinishRequirement())
			{
				// Fixed now, as completing clears the flags that some actions compute it from.
				q.reward = q.action.GetQuestReward();
				PopupManager.ShowQuestCompletePopup(q, false);
				q.action.OnFinishRequirementMeet();
				q.isRunning = false;
				q.isCompleted = true;
				q.completedOnce = true;
				currentQuests.Remove(q);
			}
		}
		Save();
	}
}
