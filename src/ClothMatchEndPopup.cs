/*
 * Popup that keeps the score and combo passed together to SetParameters.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ClothMatchEndPopup : Popup
{
	public int score;
	public int combo;

	public void SetParameters(int pScore, int pCombo)
	{
		score = pScore;
		combo = pCombo;
	}
}
