/*
 * Builds each bling-star controller with fixed timings and a seeded random, lets it spawn stars
 * under a shared group object, and runs three rounds of half a second. After each round it checks
 * that every area still holds its count, that the total is unchanged and that every star's
 * TweenScale is enabled. Pool sets the public fields by reflection, At makes the objects the
 * controllers take their areas from, and RunPool does the checks.
 */
using UnityEngine;
using Xunit;

// Each pool keeps NumOfStars stars (Prefab/BlingStar) inside its area; every finished scale tween
// destroys that star and adds a new one to its pool, so every star left is still tweening.
public class StarPoolTests
{
	/// <summary>
	/// Set anew by each Pool call and read by RunPool.
	/// </summary>
	static GameObject group;

	/// <summary>
	/// Fields are set by name through reflection, so each controller type must declare these public
	/// fields. Seed 3 keeps the star positions repeatable.
	/// </summary>
	static T Pool<T>(int n) where T : MonoBehaviour
	{
		TestHost.Fresh();
		UnityEngine.Random.seed = 3;
		group = new GameObject("BlingStarGroup");
		T c = new GameObject("BlingStars").AddComponent<T>();
		foreach (var f in new[] { ("startDuration", 0.1f), ("endDuration", 0.2f), ("startDelay", 0f), ("endDelay", 0.1f) })
			typeof(T).GetField(f.Item1).SetValue(c, f.Item2);
		typeof(T).GetField("NumOfStars").SetValue(c, n);
		typeof(T).GetField("BlingStarGroup").SetValue(c, group);
		return c;
	}

	/// <summary>
	/// A bare object with the given local position and scale, for a controller to take its area
	/// from.
	/// </summary>
	static GameObject At(string name, float x, float y, float w, float h)
	{
		GameObject go = new GameObject(name);
		go.transform.localPosition = new Vector3(x, y, 0);
		go.transform.localScale = new Vector3(w, h, 1);
		return go;
	}

	// areas: {xMin, xMax, yMin, yMax}, each holding n stars.
	static void RunPool(int n, params float[][] areas)
	{
		Transform g = group.transform;
		// The first frame spawns the stars.
		PlayerLoop.Step();
		Assert.Equal(n * areas.Length, g.childCount);
		// Kept to check at the end that the first stars were replaced; Unity's == null is true for
		// a destroyed object.
		GameObject first = g.GetChild(0).gameObject;
		for (int round = 0; round < 3; round++)
		{
			foreach (float[] a in areas)
			{
				int inside = 0;
				for (int i = 0; i < g.childCount; i++)
				{
					Vector3 p = g.GetChild(i).localPosition;
					if (p.x >= a[0] && p.x <= a[1] && p.y >= a[2] && p.y <= a[3]) inside++;
				}
				Assert.Equal(n, inside);
			}
			// RunFor advances by time rather than by frames.
			PlayerLoop.RunFor(0.5f);
			Assert.Equal(n * areas.Length, g.childCount);
			for (int i = 0; i < g.childCount; i++)
				Assert.True(g.GetChild(i).GetComponent<TweenScale>().enabled);
		}
		Assert.True(first == null);
	}

	[Fact]
	public void BlingStarGroupKeepsStarsInItsRectangle()
	{
		BlingStarGroupController c = Pool<BlingStarGroupController>(3);
		c.startPosition = new Vector2(-50, 20);
		c.endPosition = new Vector2(50, -20);
		RunPool(3, new[] { -50f, 50f, -20f, 20f });
		TweenScale t = group.transform.GetChild(0).GetComponent<TweenScale>();
		Assert.InRange(t.from.x, 0.5f, 1f); // between half and full prefab scale
	}

	[Fact]
	public void ClothMatchStartPopupStarsCoverTheDateBar()
	{
		ClothMatchStartPopupBlingStarGroupController c = Pool<ClothMatchStartPopupBlingStarGroupController>(4);
		c.popupDateBar = At("DateBar", 100, 40, 200, 50);
		RunPool(4, new[] { 20f, 180f, 30f, 50f });
	}

	[Fact]
	public void MiniGameKeepsOnePoolPerButton()
	{
		MiniGameBlingStarGroupController c = Pool<MiniGameBlingStarGroupController>(2);
		c.clothMathButton = At("ClothMatchButton", -200, 0, 1, 1);
		c.clothMathButtonSprite = At("ClothMatchSprite", 0, 0, 100, 40).AddComponent<UISprite>();
		c.dropCoinButton = At("DropCoinButton", 200, 0, 1, 1);
		c.dropCoinButtonSprite = At("DropCoinSprite", 0, 0, 80, 40).AddComponent<UISprite>();
		// Each button gets its own pool of 2, checked in separate areas around x -200 and x 200.
		RunPool(2, new[] { -250f, -150f, -20f, 10f }, new[] { 160f, 240f, -20f, 10f });
	}

	[Fact]
	public void DropCoinStarsCoverTheFlashArea()
	{
		MiniGameDropCoinBlingStarGroupController c = Pool<MiniGameDropCoinBlingStarGroupController>(3);
		c.FlashArea = At("FlashArea", 0, 100, 200, 100);
		RunPool(3, new[] { -100f, 100f, 50f, 150f });
	}
}
