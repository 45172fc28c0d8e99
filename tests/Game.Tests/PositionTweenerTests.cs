using UnityEngine;
using Xunit;

public class PositionTweenerTests
{
	// PASSIVE waits for Forward, eases out toward start + displacement and stops at the end.
	[Fact]
	public void PassiveMovesAfterForwardAndStopsAtTheEnd()
	{
		TestHost.Fresh();
		GameObject go = new GameObject("Mover");
		go.transform.localPosition = new Vector3(10, 5, 0);
		PositionTweener t = go.AddComponent<PositionTweener>();
		t.xDisplacement = 30;
		t.mode = PositionTweener.TWEENMODE.PASSIVE;
		PlayerLoop.Step(5);
		Assert.Equal(10f, go.transform.localPosition.x);

		t.Forward();
		PlayerLoop.Step(15);
		Assert.Equal(32.5f, go.transform.localPosition.x, 2); // proportion 0.5 -> 0.75 of the way
		PlayerLoop.Step(15);
		Assert.Equal(40f, go.transform.localPosition.x, 2);
		Assert.Equal(5f, go.transform.localPosition.y, 4);

		go.transform.localPosition = Vector3.zero; // stopped: nothing moves it back
		PlayerLoop.Step(3);
		Assert.Equal(0f, go.transform.localPosition.x);
	}
}
