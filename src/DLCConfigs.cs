/*
 * Holds DLC configurations in allDlcConfigs, persists them to the Dlcs table and applies them.
 * Load keeps only rows whose JSON decodes and whose id exceeds Globals.currentDLCVersion.
 * ExecuteDLC then applies each entry either through ConvertToListInside and Commit, or through
 * CommitAppUpdate.
 */
using System.Collections;
using System.Collections.Generic;
using System;

public class DLCConfigs
{
	public static List<DLCConfig> allDlcConfigs = new List<DLCConfig>{};

	public static void Save()
	{
		if (!DatabaseManager.SharedManager.IsInitialized)
		{
			return;
		}
		foreach (DLCConfig dlc in allDlcConfigs) 
		{
			// Single quotes in the content are swapped for a placeholder token before quoting, and
			// Load swaps them back. dlcVersion is inserted as is.
			DatabaseManager.SharedManager.UpdateOrInsert (
				"SELECT * FROM Dlcs WHERE dlcId = '"+dlc.dlcId+"'",
				new List<string> { 
				"UPDATE Dlcs SET "+
				"  dlcVersion = '"+dlc.dlcVersion+
				"', "+
				"  dlcContent = '"+dlc.dlcContent.Replace("\'","DaSh0123456789")+
				"', "+
				"  dlcLevel = "+dlc.dlcLevel+
				" WHERE dlcId = "+dlc.dlcId
				},
				new List<string> { 
				"INSERT INTO Dlcs (dlcId, dlcVersion, dlcContent, dlcLevel) VALUES ("+
					dlc.dlcId+
					" , '" + dlc.dlcVersion +
					"' , '" + dlc.dlcContent.Replace ("\'", "DaSh0123456789") +
					"' , " + dlc.dlcLevel +
				")"
				}
				);
		}
	}
	
	public static void Load()
	{
		allDlcConfigs.Clear ();
		SQLiteQuery query_statement = new SQLiteQuery(DatabaseManager.SharedManager.db, 
		                                              "SELECT * FROM Dlcs");
		while (query_statement.Step())
		{
			int id = int.Parse (query_statement.GetString ("dlcId"));
			string version = query_statement.GetString ("dlcVersion");
			// Undoes the substitution made by Save so the JSON decodes with its quotes.
			string content = query_statement.GetString ("dlcContent").Replace("DaSh0123456789","\'");
			int level = query_statement.GetInteger ("dlcLevel");
			if(content != null && !content.Equals(string.Empty))
			{
				var hash = (Hashtable)MiniJSON.JsonDecode(content);
				// With current version 4, only ids 5 and up are kept. The config takes its id from
				// the JSON, while the row id only drives this check.
				if(hash != null && id > Globals.currentDLCVersion)
				{
					DLCConfig tempDlcConfig = new DLCConfig(int.Parse(hash["dlcId"].ToString()), hash["dlcVersion"].ToString(),
				                                 (Hashtable)((Hashtable)hash["dlcItems"])["Items"],
				                                 (Hashtable)((Hashtable)hash["dlcItems"])["Rewards"],
				                                 (Hashtable)((Hashtable)hash["dlcItems"])["Jobs"],
				                                 (Hashtable)((Hashtable)hash["dlcItems"])["ItemConflicts"],
				                                 (Hashtable)((Hashtable)hash["dlcItems"])["Shops"],
																				 (Hashtable)((Hashtable)hash["dlcItems"])["Boyfriends"],
																				 (Hashtable)((Hashtable)hash["dlcItems"])["Packages"]
														);
					// 1 means true and any other number means false.
					tempDlcConfig.isAppUpdate = int.Parse(hash["isAppUpdate"].ToString()) == 1?true:false;
					tempDlcConfig.dlcLevel = level;
					tempDlcConfig.dlcContent = content;
					allDlcConfigs.Add(tempDlcConfig);
				}
			}
		}
		query_statement.Release ();
	}
	
	//after save check
	public static void ExecuteDLC()
	{
		// Ascending order applies earlier DLCs first, so 5 commits before 6.
		allDlcConfigs.Sort (delegate(DLCConfig x, DLCConfig y) {
			return x.dlcId.CompareTo (y.dlcId);
		});

		foreach (DLCConfig dlc in allDlcConfigs)
		{
			if(dlc.dlcId > Globals.currentDLCVersion)
			{
				if(!dlc.isAppUpdate)
				{
					dlc.ConvertToListInside();
					dlc.Commit ();
				}else
				{
					dlc.CommitAppUpdate();
				}
			}
		}
	}

	/// <summary>
	/// Applies every entry with this id, with no version check.
	/// </summary>
	public static void ExecuteDLC(int dlcId)
	{
		for (int i = 0; i < allDlcConfigs.Count; i++) 
		{
			DLCConfig dlc = allDlcConfigs[i];
			if(dlc.dlcId == dlcId)
			{
				Log.Debug("DLC Config ExecuteDLC with DLCId: " + dlcId);
				if(!dlc.isAppUpdate)
				{
					dlc.ConvertToListInside();
					dlc.Commit ();
				}else
				{
					dlc.CommitAppUpdate();
				}
			}
		}
	}
}
