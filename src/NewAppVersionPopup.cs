/*
 * A popup whose update button calls GoToAppStore on newAppVersion, which must be set first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NewAppVersionPopup : Popup
{
	public Evsarix.AppVersionCheck.NewAppVersion newAppVersion;

	// The update button.
	public void OnUpdateClicked()
	{
		newAppVersion.GoToAppStore();
	}
}
