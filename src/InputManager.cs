using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The device back key: it closes the top popup; with none, it goes to the parent scene, and
/// where there is none to go to, it asks whether to quit.
/// </summary>
public class InputManager : MonoBehaviour
{
	private bool quitAsked;

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	void Update()
	{
		if (!Input.GetKeyDown(KeyCode.Escape)) return;
		Popup top = PopupManager.GetLatestPopup();
		if (top != null)
		{
			top.OnBackPressed();
			return;
		}
		Scenes parent = ScenesMap.FindParentScenesWithScenes((Scenes)Application.loadedLevel);
		if (parent != Scenes.NONE && parent != Scenes.INITDB)
		{
			SceneManager.SharedManager.LoadScene(parent, true);
		}
		else if (!quitAsked)
		{
			// Asked once until the quit popup's cross is clicked.
			quitAsked = true;
			PopupManager.ShowQuitGamePopup(this, false);
		}
	}

	public void OnQuitGamePopupCrossClicked()
	{
		quitAsked = false;
	}
}
