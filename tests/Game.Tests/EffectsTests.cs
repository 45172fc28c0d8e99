using UnityEngine;
using Xunit;

public class EffectsTests
{
	// Seeds Random so that the cloud's own Random.Range(-2, 3) gives the wanted direction.
	static void SeedForCloudDir(int dir)
	{
		for (int seed = 0; ; seed++)
		{
			Random.seed = seed;
			if (Random.Range(-2, 3) != dir) continue;
			Random.seed = seed;
			return;
		}
	}

	static GameObject Cloud(int dir, float x)
	{
		TestHost.Fresh();
		GameObject cloud = new GameObject("Cloud");
		cloud.transform.localPosition = new Vector3(x, 50, 0);
		cloud.AddComponent<CloudMovement>();
		SeedForCloudDir(dir);
		PlayerLoop.RunFor(0.1f);
		return cloud;
	}

	// After a 0.03 s delay the cloud moves dir * 0.2 every 0.015 s.
	[Fact]
	public void CloudMovesByDirEveryTick()
	{
		GameObject cloud = Cloud(2, 0);
		float start = cloud.transform.localPosition.x;
		PlayerLoop.RunFor(0.3f);
		Assert.InRange(cloud.transform.localPosition.x - start, 7.5f, 8.5f);
		Assert.Equal(50f, cloud.transform.localPosition.y);
	}

	// Past 7000 moving right it jumps to -500, past -500 moving left to 7000.
	[Theory]
	[InlineData(2, 6995f, -500f, -490f)]
	[InlineData(-2, -495f, 6990f, 7000f)]
	public void CloudWrapsAtTheEdgeItMovesToward(int dir, float x, float lo, float hi)
	{
		GameObject cloud = Cloud(dir, x);
		PlayerLoop.RunFor(0.3f);
		Assert.InRange(cloud.transform.localPosition.x, lo, hi);
	}

	// Fades 0.0075 a tick while sinking, then removes its own object.
	[Fact]
	public void IncrementLabelFadesThenDestroysItself()
	{
		TestHost.Fresh();
		GameObject go = new GameObject("Plus");
		UILabel label = go.AddComponent<UILabel>();
		go.AddComponent<IncrementLabel>().text = "+5";
		PlayerLoop.RunFor(0.9f);
		Assert.Equal("+5", label.text);
		Assert.InRange(label.alpha, 0.6f, 0.8f);
		Assert.True(go.transform.localPosition.y < -3);
		PlayerLoop.RunFor(2f);
		Assert.True(go == null);
	}

	static float Yaw(float y)
	{
		y %= 360;
		return y > 180 ? y - 360 : y <= -180 ? y + 360 : y;
	}

	// Speed rises 0.1 a tick while held and falls 0.1 a tick after release, turning FEMALE.
	[Theory]
	[InlineData(true, 1)]
	[InlineData(false, -1)]
	public void CharacterRotationEasesInAndOut(bool clockwise, int sign)
	{
		TestHost.Fresh();
		Transform female = new GameObject("FEMALE").transform;
		CharacterRotation rot = new GameObject("RotateButtons").AddComponent<CharacterRotation>();
		PlayerLoop.RunFor(0.1f);
		Assert.Equal(0f, Yaw(female.localEulerAngles.y));
		if (clockwise) rot.RotateClockwise(); else rot.RotateAnticlockwise();
		PlayerLoop.RunFor(0.1f);
		float early = Yaw(female.localEulerAngles.y) * sign;
		PlayerLoop.RunFor(0.1f);
		float held = Yaw(female.localEulerAngles.y) * sign;
		Assert.True(early > 0 && held - early > early); // speeding up
		rot.FinishPressing();
		PlayerLoop.RunFor(0.3f);
		float released = Yaw(female.localEulerAngles.y) * sign;
		Assert.True(released > held);
		PlayerLoop.RunFor(0.2f);
		Assert.Equal(released, Yaw(female.localEulerAngles.y) * sign, 4); // eased to a stop
	}

	// GirlParent's yaw follows -x of the panel; a finished drag brings x back within +-360.
	[Theory]
	[InlineData(30f, 30f)]
	[InlineData(800f, 80f)]
	[InlineData(-1000f, -280f)]
	public void CharacterRotationScrollerTurnsGirlParent(float x, float normalized)
	{
		TestHost.Fresh();
		Transform girl = new GameObject("GirlParent").transform;
		GameObject panel = new GameObject("Rotation Panel");
		UIDraggablePanel drag = panel.AddComponent<UIDraggablePanel>();
		panel.AddComponent<CharacterRotationScroller>();
		PlayerLoop.Step();
		panel.transform.localPosition = new Vector3(x, 0, 0);
		drag.onDragFinished();
		Assert.Equal(normalized, panel.transform.localPosition.x, 3);
		PlayerLoop.Step();
		Assert.Equal(Yaw(-normalized), Yaw(girl.localEulerAngles.y), 2);
	}

	// _Color goes from fromRGB to toRGB with the scroll bar, which starts at 0.5; alpha is kept.
	[Fact]
	public void ShaderInterpolationTintsByScrollBar()
	{
		TestHost.Fresh();
		UIScrollBar bar = new GameObject("Scroll Bar").AddComponent<UIScrollBar>();
		GameObject body = new GameObject("Body");
		Material m = new Material(Shader.Find("Diffuse"));
		m.SetColor("_Color", new Color(1, 1, 1, 0.25f));
		body.AddComponent<SkinnedMeshRenderer>().material = m;
		body.AddComponent<ShaderInterpolation>();
		PlayerLoop.Step();
		Color c = body.GetComponent<SkinnedMeshRenderer>().material.GetColor("_Color");
		Assert.Equal(191.5f / 255f, c.r, 4);
		Assert.Equal(174.5f / 255f, c.b, 4);
		Assert.Equal(0.25f, c.a);
		bar.scrollValue = 1;
		PlayerLoop.Step();
		c = body.GetComponent<SkinnedMeshRenderer>().material.GetColor("_Color");
		Assert.Equal(128f / 255f, c.r, 4);
		Assert.Equal(94f / 255f, c.g, 4);
	}

	// The fade-out tween calls back the effect, which then removes its object.
	[Fact]
	public void DropCoinTouchEffectRemovesItselfWhenFaded()
	{
		TestHost.Fresh();
		GameObject fx = new GameObject("TouchEffect");
		fx.AddComponent<UISprite>();
		fx.AddComponent<MiniGameDropCoinTouchEffectController>();
		TweenAlpha fade = fx.AddComponent<TweenAlpha>();
		fade.from = 1;
		fade.to = 0;
		fade.duration = 0.3f;
		fade.eventReceiver = fx;
		fade.callWhenFinished = "OnTouchEffectFadedOut";
		PlayerLoop.RunFor(0.2f);
		Assert.False(fx == null);
		PlayerLoop.RunFor(0.3f);
		Assert.True(fx == null);
	}

	// addDynamic (sent by name) adds four ClothItems copying ClothReference; SortItems renames them.
	[Fact]
	public void ScrollListManagerAddsAndRenamesItems()
	{
		TestHost.Fresh();
		Transform reference = new GameObject("ClothReference").transform;
		reference.localScale = new Vector3(0.5f, 0.5f, 1);
		GameObject list = new GameObject("Grid");
		UIGrid grid = list.AddComponent<UIGrid>();
		list.AddComponent<UIDraggablePanel>();
		list.AddComponent<ScrollListManager>();
		PlayerLoop.Step();
		list.SendMessage("addDynamic");
		Assert.Equal(4, list.transform.childCount);
		Assert.True(list.GetComponent<UIDraggablePanel>().repositionClipping);
		for (int i = 0; i < 4; i++)
		{
			Transform item = list.transform.GetChild(i);
			Assert.Equal("clothitem" + (i + 1), item.GetComponent<UISprite>().spriteName);
			Assert.Equal(reference.localScale, item.localScale);
		}
		list.SendMessage("SortItems");
		Assert.Equal("Grid", list.name);
		Assert.Equal("TrainingItem4", list.transform.GetChild(3).name);
	}
}
