/*
 * Tests tweeners by adding one to a new GameObject, setting its target and mode, optionally
 * calling Forward, stepping the player loop a given number of frames, and reading the transform.
 */
using UnityEngine;
using Xunit;

public class TweenerTests
{
	// Proportion steps 1/30 a frame; LOOP restarts after reaching 1, BACK_AND_FORTH turns back,
	// PASSIVE waits for Forward and then holds the end.
	[Theory]
	[InlineData(RotationTweener.TWEENMODE.PASSIVE, false, 10, 0f)]
	[InlineData(RotationTweener.TWEENMODE.PASSIVE, true, 15, 45f)]
	[InlineData(RotationTweener.TWEENMODE.PASSIVE, true, 40, 90f)]
	[InlineData(RotationTweener.TWEENMODE.LOOP, false, 31, 3f)]
	[InlineData(RotationTweener.TWEENMODE.BACK_AND_FORTH, false, 31, 87f)]
	public void RotationTweenerTurnsTowardItsAngle(RotationTweener.TWEENMODE mode, bool forward, int frames, float z)
	{
		TestHost.Fresh();
		RotationTweener t = new GameObject("Spinner").AddComponent<RotationTweener>();
		t.zAngle = 90;
		t.mode = mode;
		if (forward) t.Forward();
		PlayerLoop.Step(frames);
		// At 1/30 per frame, 15 frames give 0.5 × 90 = 45°. LOOP reaches 1 at frame 30 and
		// restarts, so frame 31 is 1/30 × 90 = 3°. BACK_AND_FORTH turns at 30, so frame 31 is
		// 29/30 × 90 = 87°.
		Assert.Equal(z, t.transform.localEulerAngles.z, 1);
	}

	[Theory]
	[InlineData(ScaleTweener.TWEENMODE.LOOP, ScaleTweener.CURVETYPE.STRAIGHT, false, 15, 2f)]
	[InlineData(ScaleTweener.TWEENMODE.LOOP, ScaleTweener.CURVETYPE.ASCEND, false, 15, 1.5f)]
	[InlineData(ScaleTweener.TWEENMODE.LOOP, ScaleTweener.CURVETYPE.DESCEND, false, 15, 2.5f)]
	[InlineData(ScaleTweener.TWEENMODE.LOOP, ScaleTweener.CURVETYPE.STRAIGHT, false, 31, 1.0667f)]
	[InlineData(ScaleTweener.TWEENMODE.BACK_AND_FORTH, ScaleTweener.CURVETYPE.STRAIGHT, false, 31, 2.9333f)]
	[InlineData(ScaleTweener.TWEENMODE.PASSIVE, ScaleTweener.CURVETYPE.STRAIGHT, false, 10, 1f)]
	[InlineData(ScaleTweener.TWEENMODE.PASSIVE, ScaleTweener.CURVETYPE.DESCEND, true, 40, 3f)]
	public void ScaleTweenerFollowsCurveAndMode(ScaleTweener.TWEENMODE mode, ScaleTweener.CURVETYPE curve, bool forward, int frames, float x)
	{
		TestHost.Fresh();
		ScaleTweener t = new GameObject("Grower").AddComponent<ScaleTweener>();
		t.toXValue = 3;
		// Y and z stay at the starting scale of 1, so only x moves, from 1 toward 3.
		t.toYValue = 1;
		t.toZValue = 1;
		t.mode = mode;
		t.curveType = curve;
		if (forward) t.Forward();
		PlayerLoop.Step(frames);
		// STRAIGHT at 15 frames is halfway (2); ASCEND lags at 1.5 and DESCEND leads at 2.5. Frame
		// 31 gives 1 + 2/30 ≈ 1.0667 in LOOP and 3 − 2/30 ≈ 2.9333 in BACK_AND_FORTH.
		Assert.Equal(x, t.transform.localScale.x, 3);
		Assert.Equal(1f, t.transform.localScale.y, 4);
	}

	// Reads the scale 0.05 s after Start, then runs on its own (even PASSIVE) to scale x factors.
	[Fact]
	public void ScaleTweenerFactorStartsByItselfTowardScaledTarget()
	{
		TestHost.Fresh();
		GameObject go = new GameObject("Pulse");
		ScaleTweenerFactor t = go.AddComponent<ScaleTweenerFactor>();
		t.factorX = 1.5f;
		t.factorY = 1;
		t.factorZ = 0.5f;
		t.mode = ScaleTweenerFactor.TWEENMODE.PASSIVE;
		PlayerLoop.Step();
		go.transform.localScale = new Vector3(2, 2, 2); // set up by others before the delay ends
		PlayerLoop.Step();
		// Still exactly 2: the tweener has not yet moved the scale.
		Assert.Equal(new Vector3(2, 2, 2), go.transform.localScale);
		PlayerLoop.Step(40);
		// The target is the scale read (2) times each factor: 2 × 1.5 = 3, 2 × 1 = 2, 2 × 0.5 = 1.
		Assert.Equal(3f, go.transform.localScale.x, 3);
		Assert.Equal(2f, go.transform.localScale.y, 3);
		Assert.Equal(1f, go.transform.localScale.z, 3);
	}
}
