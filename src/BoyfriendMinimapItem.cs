using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BoyfriendMinimapItem : MonoBehaviour
{
	public Boyfriend boyfriend;
	public int location;

	// Visits the boyfriend from his place on the map.
	public void BoyfriendOptionClicked()
	{
		VisitBoyfriend.Visit(boyfriend, "BOYFRIENDMAP", location, false);
		SceneManager.SharedManager.LoadScene(Scenes.BOYFRIEND, true);
	}
}
