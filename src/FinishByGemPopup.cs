/*
 * Popup holding a job; its gem-finish click hides it, then runs the optional action.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FinishByGemPopup : Popup
{
	public Job job;
	public Action finishByGemClicked;

	public void setJob(Job j)
	{
		job = j;
	}

	public void OnFinishByGemClicked()
	{
		Hide();
		if (finishByGemClicked != null) finishByGemClicked();
	}
}
