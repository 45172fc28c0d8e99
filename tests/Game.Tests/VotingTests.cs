/*
 * Checks Topic's tier lookups and the VotingInformationBoard that displays a topic. MakeTopic
 * builds three count tiers, added out of requirement order, and one rank tier. The board test
 * wires labels and sprites by hand onto Globals.viewingTopic, steps one frame for the
 * placeholders, feeds a server-style Hashtable to UpdateInformation, then runs time forward to
 * watch the countdown.
 */
using System;
using System.Collections;
using UnityEngine;
using Xunit;

public class VotingTests
{
	static Topic MakeTopic()
	{
		Topic topic = new Topic(false);
		topic.tiers.Add(new Topic.Tier { tierId = 1, requirement = 400 });
		topic.tiers.Add(new Topic.Tier { tierId = 2, requirement = 100 });
		topic.tiers.Add(new Topic.Tier { tierId = 3, requirement = 200 });
		// No requirement, so this rank tier is left out of the count tiers.
		topic.tiers.Add(new Topic.Tier { tierId = 4, rank = 1 });
		return topic;
	}

	// Count tiers (requirement > 0) come sorted; getTierAt indexes them; only a claimed rank tier counts.
	[Fact]
	public void TopicTiers()
	{
		Topic topic = MakeTopic();
		Assert.Equal(new[] { 100, 200, 400 }, topic.getCountTiers());
		Assert.Equal(2, topic.getTierAt(0).tierId);
		Assert.Equal(200, topic.getTier(3).requirement);
		Assert.Null(topic.getTier(9));
		// There are only three count tiers, so index 3 is out of range.
		Assert.Throws<ArgumentOutOfRangeException>(() => topic.getTierAt(3));
		topic.getTier(2).claimed = true;
		Assert.False(topic.isClaimedRankReward());
		topic.getTier(4).claimed = true;
		Assert.True(topic.isClaimedRankReward());
	}

	static UILabel Label(string name)
	{
		return new GameObject(name).AddComponent<UILabel>();
	}

	// Placeholders until data comes; then votes, rank, fill, tiers placed on -215..220 and reached
	// unclaimed tiers lit (the "G" dropped); the countdown ticks each second.
	[Theory]
	[InlineData(false, "vote_smallGift")]
	[InlineData(true, "vote_smallGiftG")]
	public void BoardShowsTopicProgress(bool firstTierClaimed, string firstTierSprite)
	{
		TestHost.Fresh();
		Globals.viewingTopic = MakeTopic();
		Globals.viewingTopic.getTier(2).claimed = firstTierClaimed;
		VotingInformationBoard b = new GameObject("InformationBoard").AddComponent<VotingInformationBoard>();
		// The four labels hold days, hours, minutes and seconds: 90061 s is 1 d 1 h 1 min 1 s.
		for (int i = 0; i < 4; i++) b.timeRemain[i] = Label("Time" + i);
		for (int i = 0; i < 3; i++)
		{
			b.tierNumbers[i] = Label("TierNumber" + i);
			b.tierSprites[i] = new GameObject("Tier" + i);
			// The last count tier shows the big gift, the others the small one, and all start
			// grey.
			string grey = i == 2 ? "vote_bigGiftG" : "vote_smallGiftG";
			b.tierSprites[i].AddComponent<UIImageButton>().normalSprite = grey;
			GameObject bg = new GameObject("Background");
			bg.transform.parent = b.tierSprites[i].transform;
			bg.AddComponent<UISprite>().spriteName = grey;
		}
		b.votesNumber = Label("Votes");
		b.rankNumber = Label("Rank");
		b.progressSprite = new GameObject("Progress").AddComponent<UIFilledSprite>();
		PlayerLoop.Step();
		Assert.Equal("--", b.timeRemain[3].text);
		Assert.Equal("--", b.votesNumber.text);
		// Find skips inactive objects, so tiers stay hidden until data arrives.
		Assert.Null(GameObject.Find("Tier0")); // inactive
		Assert.Equal(0f, b.progressSprite.fillAmount);

		b.UpdateInformation(new Hashtable { { "votes", "150" }, { "rank", "7" }, { "secondsRemain", "90061" } });
		Assert.Equal("150", b.votesNumber.text);
		Assert.Equal("7", b.rankNumber.text);
		// 150 votes over the top requirement of 400 gives 0.375.
		Assert.Equal(0.375f, b.progressSprite.fillAmount, 4);
		Assert.Equal("400", b.tierNumbers[2].text);
		// Positions scale by requirement over 400 across the 435-wide span: −215 + 435 × 100 / 400
		// = −106.25, and 400 lands on 220.
		Assert.Equal(-106.25f, b.tierSprites[0].transform.localPosition.x, 2);
		Assert.Equal(220f, b.tierNumbers[2].transform.localPosition.x, 2);
		Assert.NotNull(GameObject.Find("Tier2"));
		// 150 reaches tier 0 (100), which lights up only while unclaimed. Tier 1 (200) is not
		// reached and stays grey.
		Assert.Equal(firstTierSprite, b.tierSprites[0].GetComponent<UIImageButton>().normalSprite);
		Assert.Equal(firstTierSprite, b.tierSprites[0].transform.FindChild("Background").GetComponent<UISprite>().spriteName);
		Assert.Equal("vote_smallGiftG", b.tierSprites[1].GetComponent<UIImageButton>().normalSprite);
		Transform big = b.tierSprites[2].transform.FindChild("Background");
		Assert.Equal("vote_bigGiftG", big.GetComponent<UISprite>().spriteName);
		Assert.Equal(new Vector3(81, 89, 1), big.localScale);

		// After 1.2 s one tick has taken the seconds from 01 to 00. After another second the
		// minute rolls over to 59.
		PlayerLoop.RunFor(1.2f);
		Assert.Equal(new[] { "01", "01", "01", "00" }, Array.ConvertAll(b.timeRemain, l => l.text));
		PlayerLoop.RunFor(1f);
		Assert.Equal(new[] { "01", "01", "00", "59" }, Array.ConvertAll(b.timeRemain, l => l.text));
	}
}
