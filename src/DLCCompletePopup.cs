using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Tells that the new content is installed.
/// </summary>
public class DLCCompletePopup : Popup
{
	public Action cancel;
	public Action ok;

	public void OnOKClicked()
	{
		Hide();
		if (ok != null) ok();
	}

	public void OnCancelClicked()
	{
		Hide();
		if (cancel != null) cancel();
	}
}
