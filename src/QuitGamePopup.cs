using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class QuitGamePopup : Popup
{
	public Action crossClicked;

	// The cross: closes the popup and lets the back key ask again.
	public void OnCrossClicked()
	{
		crossClicked();
		Hide();
	}

	public override void OnBackPressed()
	{
		OnCrossClicked();
	}

	public void OnQuitClicked()
	{
		Application.Quit();
	}
}
