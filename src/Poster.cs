/*
 * A plain record of one poster. The constructor copies its eight arguments into the public fields
 * one for one, in the column order that Posters.Load reads a Posters row and Posters.Save writes
 * it back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Poster
{
	public Poster(int pPosterId, string pPeriod, int pProbability, string pRedirectScene, int pRewardId, string pPosterURL, int pPosterLocation, int pDlcId)
	{
		posterId = pPosterId;
		period = pPeriod;
		probability = pProbability;
		redirectScene = pRedirectScene;
		rewardId = pRewardId;
		posterURL = pPosterURL;
		posterLocation = pPosterLocation;
		dlcId = pDlcId;
	}
	public int dlcId;
	public string period;
	public int posterId;
	public int posterLocation;
	public string posterURL;
	public int probability;
	public string redirectScene;
	public int rewardId;
}
