using System;
using System.Collections.Generic;
using Xunit;

public class RewardsTests
{
	// Five rewards repeat from day 1: coins 1000..4000, then 20 gems on day 5.
	[Theory]
	[InlineData(1, 1000, 0)]
	[InlineData(4, 4000, 0)]
	[InlineData(5, 0, 20)]
	[InlineData(6, 1000, 0)]
	[InlineData(12, 2000, 0)]
	public void DailyBonusCyclesEveryFiveDays(int day, int coins, int gems)
	{
		Reward r = DailyBonus.getRewardOfDay(day);
		Assert.Equal(coins, r.coins);
		Assert.Equal(gems, r.gems);
	}

	[Fact]
	public void DailyBonusDayZeroIsOutOfRange()
	{
		Assert.Throws<ArgumentOutOfRangeException>(() => DailyBonus.getRewardOfDay(0));
	}

	// Amounts add up and item ids join with commas, skipping empty ones; the result is id 100000.
	[Fact]
	public void CombineRewardsSumsAmountsAndJoinsItems()
	{
		List<Reward> list = new List<Reward>();
		foreach (int id in new[] { 1, 37, 26, 40 })
			list.Add(Array.Find(Rewards.initialRewardsList, r => r.rewardId == id));
		Reward sum = Rewards.CombineRewards(list);
		Assert.Equal(100000, sum.rewardId);
		Assert.Equal(1, sum.remainder);
		Assert.Equal(50 + 1400, sum.coins);
		Assert.Equal(20, sum.exp);
		Assert.Equal("252,93", sum.itemIds);
		Reward none = Rewards.CombineRewards(new List<Reward>());
		Assert.Equal(0, none.coins);
		Assert.Equal(string.Empty, none.itemIds);
	}
}
