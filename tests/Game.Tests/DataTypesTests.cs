using System.Collections.Generic;
using System.Linq;
using Xunit;

public class DataTypesTests
{
	// Reward keeps its own copy of the skills through their text; CombineRewards adds Skill.skillTypes slots.
	[Fact]
	public void CombineRewardsAddsSkillsCopiedThroughText()
	{
		Skill given = new Skill(1, 0, 2, 0, 3);
		Reward a = new Reward(1, -1, 0, 0, 0, 0, string.Empty, given);
		given.skill[0] = 99;
		Reward b = new Reward(2, -1, 0, 0, 0, 0, string.Empty, new Skill(4, 5, 0, 0, 10));
		Assert.Equal(new[] { 5, 5, 2, 0, 13 }, Rewards.CombineRewards(new List<Reward> { a, b }).skills.skill);
	}

	// CharacterManager puts the parts on in the order Characters lists them.
	[Fact]
	public void CharacterPartsKeepThePutOnOrder()
	{
		Assert.Equal(new[] { 1, 2, 15, 22, 3, 4, 5, 6, 7, 8, 9, 10, 13, 14, 16, 17, 23, 25, 27 },
			Characters.FEMALE.getCharacterParts().Select(p => p.subcategoryid));
	}
}
