/*
 * Drives a voting panel for Globals.viewingTopic. Start resets every label to a placeholder and
 * begins a self-rescheduling one-second countdown. UpdateInformation parses votes, rank and
 * seconds remaining from a hashtable and writes votes and rank into the shared topic. It then
 * refreshes the progress bar and tier markers from that topic. Markers are spaced along a fixed x
 * range in proportion to their vote thresholds, and the highest threshold counts as a full bar. A
 * reached tier's sprites switch to the name without its trailing 'G'.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class VotingInformationBoard : MonoBehaviour {

	public Topic topic;
	public UILabel[] timeRemain = new UILabel[4];

	public UILabel votesNumber;
	public UILabel rankNumber;
	public UILabel messageNumber;

	public UISysFontLabel votesTag;
	public UISysFontLabel rankTag;
	/// <summary>
	/// Local x range for tier markers: 0 votes maps to -215 and the top threshold to 220.
	/// </summary>
	private float startCoor = -215;
	private float endCoor = 220;

	public UILabel[] tierNumbers = new UILabel[3];
	public GameObject[] tierSprites = new GameObject[3];

	public UIFilledSprite progressSprite;

	public int secondsRemain;
	public int votes;
	public int rank;
	
	void Start () {
		reinitialize ();
		StartCoroutine(UpdateEverySecond());

	}

	public void UpdateInformation(Hashtable ht) {
		StartCoroutine(delayedUpdate(ht));
	}	

	public void UpdateCachedInformation() {
		votesNumber.text = Globals.viewingTopic.votes+"";
		rankNumber.text = Globals.viewingTopic.rank+"";
		UpdateProgress();
		UpdateTier();		
	}

	IEnumerator delayedUpdate(Hashtable ht) {
		// A missing votes or rank entry becomes 0, but secondsRemain has no default, so that key
		// must be present.
		votes = ht ["votes"] != null ? int.Parse (ht ["votes"].ToString ()) : 0;
		rank = ht ["rank"] != null ? int.Parse (ht ["rank"].ToString ()) : 0;
		secondsRemain = int.Parse (ht ["secondsRemain"].ToString ());

		Globals.viewingTopic.votes = this.votes;
		Globals.viewingTopic.rank = this.rank;

		UpdateProgress(); 
		UpdateTier();
		yield return null;
	}

	public void UpdateTimeRemain() {
		int seconds= this.secondsRemain;

		// Splits seconds into days, hours, minutes and seconds: 90061 gives 01, 01, 01, 01.
		timeRemain[0].text = twoDigit(seconds / 86400);
		timeRemain[1].text = twoDigit((seconds % 86400) / 3600);
		timeRemain[2].text = twoDigit((seconds % 3600) / 60);
		timeRemain[3].text = twoDigit((seconds % 3600) % 60);
	}

	private string twoDigit(int i){
		// Single digits get a leading zero; values of 100 or more keep all their digits.
		return i<10?"0" + i:i+"";
	}

	public void UpdateProgress() {
		votesNumber.text = Globals.viewingTopic.votes+"";
		rankNumber.text = Globals.viewingTopic.rank+"";

		Log.Debug ("????" + Globals.viewingTopic.votes + "," + Globals.viewingTopic.rank);
		List<int> countTiers = Globals.viewingTopic.getCountTiers();

		// Fraction of the top threshold reached, capped at 1: 150 votes against a top tier of 200
		// fills 0.75.
		float progress = Mathf.Min(1.0f, (1.0f*Globals.viewingTopic.votes/countTiers[countTiers.Count-1]));

		progressSprite.fillAmount=progress;

		for(int i=0;i<countTiers.Count;i++){
			tierSprites[i].SetActive(true);
			if(Globals.viewingTopic.votes>=countTiers[i]){Colorize(i);}
		}
	}

//Give values and alter position of each tier coordinates
	public void UpdateTier() {
		// countTiers must have at most three entries, because it indexes the three-element label
		// and sprite arrays.
		List<int> countTiers = Globals.viewingTopic.getCountTiers();

		for(int i=0;i<countTiers.Count;i++){
			tierNumbers[i].text=countTiers[i]+"";
			Vector3 pos = tierNumbers[i].transform.localPosition;
			// Thresholds 50, 100 and 200 map to 0.25, 0.5 and 1, which place the markers at x =
			// -106.25, 2.5 and 220.
			pos.x = Mathf.Lerp(startCoor, endCoor, Mathf.InverseLerp(0, countTiers[countTiers.Count-1], countTiers[i]));
			tierNumbers[i].transform.localPosition = pos;
			tierSprites[i].transform.localPosition = pos;

			// Each marker is first reset to a 'G' sprite, big for the top tier and small
			// otherwise, so that Colorize can strip the suffix.
			if(i==countTiers.Count-1){ // last tier
				string goldName = "vote_bigGiftG";
				UIImageButton imageBtn = tierSprites[i].GetComponent<UIImageButton>();
				imageBtn.normalSprite = goldName;
				imageBtn.hoverSprite = goldName;		
				imageBtn.pressedSprite = goldName;
				Transform background = tierSprites[i].transform.FindChild ("Background");
				background.GetComponent<UISprite>().spriteName = goldName;
				background.localScale=new Vector3(81,89,1);
			}else{
				string goldName = "vote_smallGiftG";
				UIImageButton imageBtn = tierSprites[i].GetComponent<UIImageButton>();
				imageBtn.normalSprite = goldName;
				imageBtn.hoverSprite = goldName;		
				imageBtn.pressedSprite = goldName;
				Transform background = tierSprites[i].transform.FindChild ("Background");
				background.GetComponent<UISprite>().spriteName = goldName;
				background.localScale=new Vector3(57,62,1);
			}
			tierSprites[i].SetActive(true);	
			// Unlike UpdateProgress, this check skips claimed tiers, so they keep their 'G'
			// sprite.
			if(!Globals.viewingTopic.getTierAt(i).claimed && Globals.viewingTopic.votes >= countTiers[i]){Colorize(i);}
		}


	}

	public void Colorize(int tier) {
		UIImageButton imageBtn = tierSprites[tier].GetComponent<UIImageButton>();
		UISprite sptBack = (UISprite)tierSprites[tier].transform.FindChild ("Background").GetComponent (typeof(UISprite));

		// Strips trailing 'G' characters: "vote_smallGiftG" becomes "vote_smallGift". A second
		// call leaves the name unchanged.
		string goldName = imageBtn.normalSprite.TrimEnd(new char[]{'G'});

		imageBtn.hoverSprite = goldName;		
		imageBtn.normalSprite = goldName;
		imageBtn.pressedSprite = goldName;
		sptBack.spriteName = goldName;
		
	}

	public void reinitialize() {
		// The value -1 keeps the countdown idle until UpdateInformation supplies real seconds.
		this.secondsRemain = -1;
		if(timeRemain[0]!=null){
			timeRemain[0].text = "--";
			timeRemain[1].text = "--";
			timeRemain[2].text = "--";
			timeRemain[3].text = "--";
		}
		votesNumber.text = "--";
		rankNumber.text = "--";

		tierSprites [0].SetActive (false);
		tierSprites [1].SetActive (false);
		tierSprites [2].SetActive (false);
		tierNumbers [0].text = string.Empty;
		tierNumbers [1].text = string.Empty;
		tierNumbers [2].text = string.Empty;
		progressSprite.fillAmount = 0;
	}

	IEnumerator UpdateEverySecond() {
		// The countdown ticks only while the value is positive, so it stops at 0. Each run starts
		// a fresh coroutine after one second rather than looping.
		if (this.secondsRemain > 0) {
			this.secondsRemain--;
			UpdateTimeRemain ();
		}

		yield return new WaitForSeconds(1);

		StartCoroutine(UpdateEverySecond());
	}
}
