/*
 * Shows one job's skill tiers as four titled icons plus a row of star fills. Show slides the popup
 * in and starts a coroutine that opens initialPage after 0.03 seconds. The job buttons call
 * GoToPage directly.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AchievementListPopup : Popup {
	public Player profile;
	public int initialPage = 1;
	public GameObject[] jobButtons = new GameObject[5];
	public GameObject[] jobPointers = new GameObject[5];
	public UISprite[] icons = new UISprite[4];
	public UISysFontLabel[] texts = new UISysFontLabel[4];
	public UIFilledSprite[] stars = new UIFilledSprite[20];

	public override void Show()
	{
		base.Show();
		transform.GetComponent<AnchorTweener>().Forward();
		StartCoroutine(DelayedStart());
	}

	public override void SilentHide()
	{
		base.SilentHide();
		transform.GetComponent<AnchorTweener>().Backward();
	}

	public override void Hide()
	{
		base.Hide();
		transform.GetComponent<AnchorTweener>().Backward();
	}
	public override void OnBackPressed()
	{
		base.OnBackPressed();
	}

	public IEnumerator DelayedStart()
	{
		yield return new WaitForSeconds(0.03f);
		GoToPage(initialPage);
	}

	public void GoToPage(int p)
	{
		// Pages are 1-based and fixId is 0-based. It indexes the tier table, the button and
		// pointer arrays and the player's skill array, so page 5 gives index 4.
		int fixId = p-1;
		List<SkillTier> sts = SkillTable.GetAllSkillTiersOfType(fixId);
		// A leading zero-amount tier is dropped, so sts[0] is the first tier that needs skill. The
		// list must not be empty.
		if (sts[0].skillAmount == 0)
			sts.RemoveAt(0);
		
		for (int i = 0; i < 5; ++i)
		{
			if (jobButtons[i] == null) continue;
			jobButtons[i].SetActive(i != fixId);
			jobPointers[i].SetActive(i == fixId);
		}
		
		string type = "";
		// Indices 2 to 4 share the singer sprites, and any other index falls back to tennis.
		switch (fixId)
		{
		case 0:
			type = "job_title_tennis_";
			break;
		case 1:
			type = "job_title_dance_";
			break;
		case 2:
		case 3:
		case 4:
			type = "job_title_singer_";
			break;
		default:
			type = "job_title_tennis_";
			break;
		}
		
		for (int i = 0; i < 4; ++i)
		{
			icons[i].spriteName = type + "" + (i+1);
			icons[i].MakePixelPerfect();
			// Each title comes from every fifth tier, so labels use tiers 0, 5, 10 and 15.
			texts[i].Text = Language.Get(sts[i*5].skillTierString);
		}
		
		int playerSkillVal = profile.getSkill().skill[fixId];
		// A star is full once the skill reaches its tier amount. Below that it fills between the
		// previous tier's amount and its own: with 100 and 200 and a skill of 150, the fill is
		// 0.5. The first star is only ever full or empty.
		for (int i = 0; i < sts.Count; ++i)
		{
			if (playerSkillVal >= sts[i].skillAmount)
			{
				stars[i].fillAmount = 1;
			}
			else if (i > 0
			         && ((i>0)?(sts[i-1].skillAmount):0) <= playerSkillVal
			         && playerSkillVal < sts[i].skillAmount)
			{
				stars[i].fillAmount = Mathf.InverseLerp(sts[i-1].skillAmount, sts[i].skillAmount, playerSkillVal);
			}
			else
			{
				stars[i].fillAmount = 0;
			}
		}
	}

	public void GoToPage1()
	{
		GoToPage(1);
	}
	
	public void GoToPage2()
	{
		GoToPage(2);
	}
	
	public void GoToPage5()
	{
		GoToPage(5);
	}
}
