using UnityEngine;

/// <summary>
/// Quest33 Class controls the information and behaviour of the Quest33.
/// The Quest33 information (such as description) is stored in the configurations file.
/// </summary>
public class Quest33 : QuestAction
{
	public Quest33 ()
	{
	}
	
	#region implemented abstract members of QuestAction
	
	public override bool AppearRequirement ()
	{
		// Offered only while no downloadable content version is installed; any version above zero
		// finishes it.
		return (Globals.currentDLCVersion == 0);
	}
	
	
	public override bool FinishRequirement ()
	{
		return (Globals.currentDLCVersion > 0);
	}
	
	
	public override void OnQuestGo ()
	{
		PopupManager.HideAllPopup();
		// An upgrade already downloading gets the progress prompt, so a second download is not
		// requested.
		if (!DownloadManager.SharedManager.isDownloading)
		{
			DownloadManager.SharedManager.AskForDLCUpgrade(false, -1, 1, 2, true);
		}
		else
		{
			DownloadManager.SharedManager.AskForDLCProgress(false, -1, 1);
		}
	}
	
	
	public override void OnQuestStart ()
	{
	}
	
	
	public override void OnQuestStop ()
	{
		
	}
	
	
	public override void OnFinishRequirementMeet ()
	{
		
	}
	
	#endregion
}
