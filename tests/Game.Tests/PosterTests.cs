using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The street's billboards (issue 9): the server's posters and their images, the pick, the clicks.
public class PosterTests : ServedGame
{
	const string Always = "2020-01-01|2099-12-31";

	public PosterTests()
	{
		PosterManager.downloadedPosters = false;
		PosterManager.posterClicked = new bool[3];
		AndroidJavaObject.Calls.Clear();
	}

	// The server's poster page with these posters (id, location, redirect scene), one image for all.
	void Serve(params string[] posters)
	{
		File.WriteAllBytes(Path.Combine(site, "p.png"), new Texture2D(4, 2).EncodeToPNG());
		Put("GetPosters.json", "{\"status\": {\"response\": true}, \"posters\": {" + string.Join(",", posters.Select(p => p.Split(' ')).Select(p =>
			"\"" + p[0] + "\": {\"posterId\": " + p[0] + ", \"posterPeriod\": \"" + Always + "\", \"posterProbability\": 1, \"posterRedirectScene\": \"" + p[2]
			+ "\", \"rewardId\": 1, \"posterURL\": \"" + server.Url + "p.png\", \"posterLocation\": " + p[1] + ", \"dlcId\": 0}")) + "}}");
	}

	// The street scene's billboards, each with its placeholder under Panel.
	static PosterManager Street()
	{
		PosterManager street = new GameObject("Street").AddComponent<PosterManager>();
		for (int i = 0; i < 3; i++)
		{
			street.posterLocations[i] = new GameObject("Billboard" + (i + 1));
			GameObject panel = new GameObject("Panel");
			panel.transform.parent = street.posterLocations[i].transform;
			new GameObject("DemoObject").transform.parent = panel.transform;
			street.sprite[i] = new GameObject("Poster").AddComponent<UITexture>();
		}
		Until(() => PosterManager.downloadedPosters);
		return street;
	}

	[Fact]
	public void PostersAndImagesAreKeptForAStartWithoutTheServer()
	{
		Serve("1 1 Shop2", "2 2 Photoshot");
		StartTests.StartGame();
		Street();
		Assert.True(File.Exists(Path.Combine(data, "1.png")) && File.Exists(Path.Combine(data, "2.png")));
		server.Stop();
		PlayerLoop.Reset();
		StartTests.StartGame();
		Assert.Equal("1 1 Shop2 " + server.Url + "p.png|2 2 Photoshot " + server.Url + "p.png",
			string.Join("|", Posters.postersList.Select(p => p.posterId + " " + p.posterLocation + " " + p.redirectScene + " " + p.posterURL)));
	}

	// Only the location's posters within their period (from the start day) and DLC version count, as
	// many times as their probability.
	[Fact]
	public void PickTakesTheLocationsCurrentPostersWeightedByProbability()
	{
		string today = DateTime.UtcNow.ToString("yyyy-MM-dd");
		Posters.postersList = new[] {
			new Poster(1, Always, 3, "Shop1", -1, "", 1, 0), new Poster(2, Always, 1, "Shop1", -1, "", 1, 0),
			new Poster(3, "2020-01-01|2020-12-31", 5, "Shop1", -1, "", 1, 0), new Poster(4, Always, 5, "Shop1", -1, "", 1, 1),
			new Poster(5, Always, 0, "Shop1", -1, "", 2, 0), new Poster(6, today + "|2099-12-31", 5, "Shop1", -1, "", 2, 0) }.ToList();
		PosterManager street = new GameObject().AddComponent<PosterManager>();
		UnityEngine.Random.seed = 1;
		int[] picks = Enumerable.Range(0, 400).Select(i => street.getOnePosterOfLocation(1).posterId).ToArray();
		Assert.Equal(new[] { 1, 2 }, picks.Distinct().OrderBy(i => i));
		Assert.InRange(picks.Count(i => i == 1), 260, 340);
		Assert.Equal(6, street.getOnePosterOfLocation(2).posterId);
		Assert.Null(street.getOnePosterOfLocation(3));
	}

	// Shown: a shop poster whose content is installed, a dlc poster while DLC is there, a scene poster. Clicks: shops 1-4 open the shop scene, others the
	// deal popup, a scene poster that scene, a dlc poster the ask; no poster opens shop 2, 3 or 4.
	[Fact]
	public void BillboardsShowAndGoWhereThePosterSays()
	{
		Serve("1 1 Shop2", "3 3 dlc");
		Offer(Config3());
		Start();
		PosterManager street = Street();
		Assert.Equal(new[] { true, false, true }, street.sprite.Select(s => s.gameObject.activeSelf));
		Assert.Equal(4, street.sprite[2].material.mainTexture.width);
		Assert.False(street.posterLocations[2].transform.Find("Panel/DemoObject").gameObject.activeSelf);

		street.Billboard3Clicked();
		Until(() => Shown<DLCAskPopup>("DLCAskPopup") != null);
		Shops.shopsList.Add(new Shop(5, "Deal", new System.Collections.Generic.List<int>(), "", "", ""));
		street.BillboardClicked(new Poster(9, Always, 1, "Shop5", -1, "", 1, 0));
		Assert.NotNull(Shown<DealPopup>("DealPopup"));
		street.Billboard2Clicked();
		Assert.Equal(3, VisitShop.shop.shopId);
		street.Billboard1Clicked();
		Assert.Equal(2, VisitShop.shop.shopId);
		Assert.True(PosterManager.posterClicked[0]);
		street.BillboardClicked(new Poster(8, Always, 1, "Photoshot", -1, "", 2, 0));
		PlayerLoop.Step(2);
		Assert.Equal((int)Scenes.PHOTOSHOT, Application.loadedLevel);
		Assert.Equal(4, AndroidJavaObject.Calls.Count(c => c.Args.Contains("Street_Click_Posters")));

		Posters.postersList[0].dlcId = Globals.currentDLCVersion + 1;
		Posters.postersList.Add(new Poster(8, Always, 1, "Photoshot", -1, "", 2, 0));
		street = Street();
		PlayerLoop.Step(1);
		Until(() => street.sprite[2].gameObject.activeSelf);
		Assert.False(street.sprite[0].gameObject.activeSelf);
		Assert.True(street.sprite[1].gameObject.activeSelf);
	}
}
