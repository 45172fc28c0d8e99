/*
 * Loads training activities from the database into the static trainingsList. Each Trainings row is
 * joined with its Activities row on activityId, in ascending sortOrder. Training copies one joined
 * row into the fields it inherits from Activity.
 */
using System.Collections.Generic;

public class Trainings {
	public static List<Training> trainingsList = new List<Training> ();
	public static Training[] initialTrainingsList = new Training[] {
	};

	/// <summary>
	/// Save this instance.
	/// </summary>
	public static void Save () {
	}

	/// <summary>
	/// Load this instance.
	/// </summary>
	public static void Load () {
		// Clearing first makes a repeated Load replace the list instead of appending to it.
		trainingsList.Clear ();

		SQLiteQuery qr;
		string query;

		query = "SELECT * FROM Trainings INNER JOIN Activities ON (Trainings.activityId = Activities.activityId) ORDER BY sortOrder ASC";
		qr = new SQLiteQuery(DatabaseManager.SharedManager.db, query);

		while (qr.Step())
		{
			// The joined activityId column is passed as the training ID, which the constructor
			// stores as activityId; the constructor arguments follow the column order read here.
			trainingsList.Add (new Training(
				qr.GetInteger ("activityId"), qr.GetInteger ("sortOrder"), 
				qr.GetString ("title"), qr.GetString ("description"),
				qr.GetInteger ("timeRequired"), qr.GetInteger ("timeLeft"), qr.GetInteger("gemsToFinish"), qr.GetInteger("rewardId")));
		}

		qr.Release();
	}
}

public class Training : Activity {
	/// <summary>
	/// Copies each argument into the matching inherited Activity field; pTrainingId becomes
	/// activityId.
	/// </summary>
	public Training (int pTrainingId, int pSortOrder, string pTitle, string pDescription, int pTimeRequired, int pTimeLeft, int pGemsToFinish, int pRewardId) {
		activityId = pTrainingId;
		sortOrder = pSortOrder;
		title = pTitle;
		description = pDescription;
		timeRequired = pTimeRequired;
		timeLeft = pTimeLeft;
		gemsToFinish = pGemsToFinish;
		rewardId = pRewardId;
	}
}
