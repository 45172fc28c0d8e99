using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Asks whether to download the new content; the answer goes to the delegates PopupManager gives.
/// </summary>
public class DLCAskPopup : Popup
{
	public bool canCancelQuit;
	public Action no;
	public int type;
	public Action yes;

	public void OnYesClicked()
	{
		Hide();
		if (yes != null) yes();
	}

	public void OnNoClicked()
	{
		Hide();
		if (no != null) no();
	}

	// The back key answers no only when the popup may be cancelled.
	public override void OnBackPressed()
	{
		if (canCancelQuit) OnNoClicked();
	}
}
