using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lists a reward's rows with its text; collecting claims the reward for the main player.
/// </summary>
public class RewardPopup : Popup
{
	public Reward reward;
	public string description;
	public UILabel descriptionLabel;
	public RewardRowsPositioner rows;

	public void setReward(Reward r, string description)
	{
		reward = r;
		this.description = description;
		descriptionLabel.text = description;
		rows.reward = r;
		rows.Position();
	}

	// The collect button.
	public void OnCollectClicked()
	{
		reward.claim();
		Hide();
	}
}
