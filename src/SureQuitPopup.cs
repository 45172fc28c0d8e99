/*
 * A popup that keeps the scene given to SetTargetScene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SureQuitPopup : Popup
{
	public Scenes targetScene;

	public void SetTargetScene(Scenes s)
	{
		targetScene = s;
	}
}
