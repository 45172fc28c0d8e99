/*
 * Popup that redraws the download progress every frame and, when clicked, hides itself before
 * running its optional click action.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows the running download's progress.
/// </summary>
public class DLCBetweenPopup : Popup
{
	public Action click;
	public bool isBoundedByLevel;
	public int maxSize;
	public int toDlcId;
	public UILabel progressLabel;

	void Update()
	{
		// The localized dlc_progress format gets DownloadManager's current percent as its only
		// argument.
		progressLabel.text = string.Format(Language.Get("dlc_progress"), DownloadManager.SharedManager.progress);
	}

	public void OnClicked()
	{
		Hide();
		if (click != null) click();
	}
}
