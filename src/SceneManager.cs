using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads scenes by their Scenes value (the build index), kept across scenes. While a scene loads,
/// PopupManager holds new popups back and shows them once the new scene has started.
/// </summary>
public class SceneManager : MonoBehaviour
{
	static SceneManager instance;
	bool loading;

	public static SceneManager SharedManager
	{
		get { return instance; }
	}

	void Awake()
	{
		if (instance == null)
		{
			instance = this;
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			Destroy(gameObject);
		}
	}

	public bool IsLoading()
	{
		return loading;
	}

	public void LoadScene(Scenes scene, bool flag)
	{
		loading = true;
		StartCoroutine(Load(scene));
	}

	IEnumerator Load(Scenes scene)
	{
		// The old scene's popups go with it; the kept character is taken out of it, and is shown
		// only in the scene that places it.
		PopupManager.ClearPopupQueue();
		if (Globals.globalCharacter != null)
		{
			Globals.globalCharacter.transform.parent = null;
			Globals.globalCharacter.SetActive(scene == Scenes.PHOTOSHOT);
		}
		Application.LoadLevel((int)scene);
		// The new scene's objects start in the next frame.
		yield return null;
		loading = false;
		PopupManager.RestorePendingPopup();
		Quests.CheckQuests();
	}
}
