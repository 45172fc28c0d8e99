using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Quests, quest flags, jobs and shops (issue 6).
public class QuestTests
{
	[Fact]
	public void QuestFlagsSurviveARestartInBothForms()
	{
		TestHost.Fresh();
		StartTests.StartGame();
		Assert.Equal(0, QuestFlags.GetFlag(40).intValue);
		Assert.False(bool.Parse(QuestFlags.GetFlag(41).strValue));
		QuestFlags.SetFlag(40, 7);
		QuestFlags.SetFlag(41, true);
		PlayerLoop.Reset();
		StartTests.StartGame();
		Assert.Equal(7, QuestFlags.GetFlag(40).intValue);
		Assert.True(bool.Parse(QuestFlags.GetFlag(41).strValue));
	}
}
