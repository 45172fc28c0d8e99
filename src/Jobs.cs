/*
 * Keeps jobsList in step with two tables. Save writes each job as one Activities row and one Jobs
 * row, and Load rebuilds the list from their join in sortOrder. getJob and getRandomJob only read
 * the loaded list. InitDBScene seeds the tables by copying initialJobsList into jobsList and
 * calling Save inside its transaction, and later calls Load.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The jobs: a Jobs row joined with its Activities row. The first run seeds one job per skill type
/// (0, 1, 4), each paying a reward of that type.
/// </summary>
public class Jobs
{
	public static List<Job> jobsList = new List<Job>();
	public static Job[] initialJobsList = {
		new Job(1) { sortOrder = 1, title = "job_job0", description = "job_job0", timeRequired = 300, gemsToFinish = 1, rewardId = 1, visibleForSkill = "0" },
		new Job(2) { sortOrder = 2, title = "job_job1", description = "job_job1", timeRequired = 1800, gemsToFinish = 2, rewardId = 9, visibleForSkill = "1" },
		new Job(3) { sortOrder = 3, title = "job_job4", description = "job_job4", timeRequired = 5400, gemsToFinish = 3, rewardId = 17, visibleForSkill = "4" }
	};

	public static void Save()
	{
		foreach (Job j in jobsList)
		{
			// INSERT OR REPLACE overwrites a row whose key clashes instead of failing, so Save can
			// be run again over stored jobs.
			DatabaseManager.SharedManager.Execute("INSERT OR REPLACE INTO Activities (activityId, sortOrder, title, description, timeRequired, timeLeft, gemsToFinish, rewardId) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7)",
				j.activityId, j.sortOrder, j.title, j.description, j.timeRequired, j.timeLeft, j.gemsToFinish, j.rewardId);
			DatabaseManager.SharedManager.Execute("INSERT OR REPLACE INTO Jobs (activityId, levelRequired, expireTime, visibleForSkill) VALUES (@p0, @p1, @p2, @p3)",
				j.activityId, j.levelRequired, j.expireTime, j.visibleForSkill);
		}
	}

	public static void Load()
	{
		// Cleared first, so a second Load replaces the list instead of appending to it.
		jobsList.Clear();
		// The inner join drops a job that lacks either its Jobs row or its Activities row.
		SQLiteQuery qr = new SQLiteQuery(DatabaseManager.SharedManager.db, "SELECT * FROM Jobs INNER JOIN Activities ON (Jobs.activityId = Activities.activityId) ORDER BY sortOrder ASC");
		while (qr.Step())
		{
			Job j = new Job(qr.GetInteger("activityId"));
			j.sortOrder = qr.GetInteger("sortOrder");
			j.title = qr.GetString("title");
			j.description = qr.GetString("description");
			j.timeRequired = qr.GetInteger("timeRequired");
			j.timeLeft = qr.GetInteger("timeLeft");
			j.gemsToFinish = qr.GetInteger("gemsToFinish");
			j.rewardId = qr.GetInteger("rewardId");
			j.levelRequired = qr.GetInteger("levelRequired");
			j.expireTime = qr.GetInteger("expireTime");
			j.visibleForSkill = qr.GetString("visibleForSkill");
			jobsList.Add(j);
		}
		qr.Release();
	}

	public static Job getJob(int activityId)
	{
		foreach (Job j in jobsList)
		{
			// The first match wins; null when no job has that id.
			if (j.activityId == activityId)
				return j;
		}
		return null;
	}

	public static Job getRandomJob()
	{
		if (jobsList.Count == 0)
			return null;
		// The integer Random.Range excludes its upper bound, so with 3 jobs the index is 0, 1 or
		// 2. The Count check above keeps an empty list from being indexed.
		return jobsList[UnityEngine.Random.Range(0, jobsList.Count)];
	}
}
