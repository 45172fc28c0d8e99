using System;
using System.Linq;
using Xunit;

public class SkillTableTests
{
	static void Load()
	{
		SkillTable.allSkillTiers.Clear();
		SkillTable.Load();
	}

	// Load copies the initial tiers; lookup by id, null for an unknown one; a type's tiers sorted by amount.
	[Fact]
	public void LoadAndLookUpById()
	{
		Load();
		Assert.Equal(62, SkillTable.allSkillTiers.Count);
		Assert.Equal(15, SkillTable.GetSkillTier(41).skillAmount);
		Assert.Null(SkillTable.GetSkillTier(999));
		Assert.Equal(new[] { 61, 21, 22 }, SkillTable.GetAllSkillTiersOfType(1).Take(3).Select(t => t.skillTierId));
		Assert.Equal(21, SkillTable.GetAllSkillTiersOfType(4).Count);
		Assert.Empty(SkillTable.GetAllSkillTiersOfType(2));
	}

	// The tier held is the highest at or below the amount (the lowest below the first, the top above
	// the last); the next tier is the first above it, null past the top.
	[Theory]
	[InlineData(0, 100, 4, 5)]
	[InlineData(0, 90, 4, 5)]
	[InlineData(0, 0, 1, 1)]
	[InlineData(1, 0, 61, 21)]
	[InlineData(4, 20000, 60, -1)]
	public void TierByAmount(int type, int amount, int tier, int next)
	{
		Load();
		Assert.Equal(tier, SkillTable.GetSkillTier(type, amount).skillTierId);
		SkillTier n = SkillTable.GetNextSkillTier(type, amount);
		Assert.Equal(next, n == null ? -1 : n.skillTierId);
	}

	[Fact]
	public void TierOfUnknownTypeThrows()
	{
		Load();
		Assert.Throws<ArgumentOutOfRangeException>(() => SkillTable.GetSkillTier(2, 10));
	}
}
