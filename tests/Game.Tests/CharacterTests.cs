using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The character, the hair colours and photo mode (issue 10).
public class CharacterTests
{
	/// <summary>
	/// The head bone's path from the character's root; Transform.Find splits it on '/' and each
	/// name must match a child exactly.
	/// </summary>
	const string HeadPath = "Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Spine2/Bip001 Neck/Bip001 Head";

	/// <summary>
	/// The player whose worn and owned items the tests change.
	/// </summary>
	static Player Main { get { return Globals.mainPlayer; } }

	/// <summary>
	/// Find gives null for a path that is not there, so a missing part ends in a
	/// NullReferenceException here rather than a failed assertion.
	/// </summary>
	static SkinnedMeshRenderer Part(GameObject girl, string name)
	{
		return girl.transform.Find(name).GetComponent<SkinnedMeshRenderer>();
	}

	// Photo mode's scene, the one that shows the kept character.
	static GameObject ShowKeptCharacter()
	{
		// The Step advances one frame before the global character is read.
		SceneManager.SharedManager.LoadScene(Scenes.PHOTOSHOT, true);
		PlayerLoop.Step();
		return Globals.globalCharacter;
	}

	// Runs a step under a locale that writes decimals with a comma, as a device may be set.
	static void InGerman(System.Action step)
	{
		// The culture is restored in finally, so a failing step does not leave later code running
		// under German.
		CultureInfo before = CultureInfo.CurrentCulture;
		// de-DE writes 0.5 as "0,5", so any formatting or parsing that follows the current culture
		// would show up here.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		try { step(); }
		finally { CultureInfo.CurrentCulture = before; }
	}

	static void Wear(params int[] ids)
	{
		foreach (int id in ids)
			Main.wearItem(Items.getItem(id));
	}

	[Fact]
	public void GenerationDressesThePartsColoursTheHeadAndPlaysThePose()
	{
		// Fresh gives the folder that the downloaded content below is written into.
		string dir = TestHost.Fresh();
		StartTests.StartGame();
		GameObject girl = ShowKeptCharacter();
		CharacterManager cm = girl.GetComponent<CharacterManager>();
		List<string> ends = new List<string>();
		// Each clip end that the manager reports is appended to ends.
		cm.onAnimEnd = ends.Add;
		// Lips, brows, eye shape, rouge, lip colour, eye-shadow colour; hat 434 asks for its
		// alternative while back hair 12 is worn; necklace 84 only exists as a downloaded bundle.
		Wear(15, 21, 25, 30, 17, 27, 434, 84);
		File.WriteAllText(Path.Combine(dir, "necklace_84.dlc"), "{ \"components\": [\"SkinnedMeshRenderer\"], \"fields\": { \"SkinnedMeshRenderer.sharedMesh\": \"necklace_84\", \"SkinnedMeshRenderer.sharedMaterials\": [\"n84\"], \"SkinnedMeshRenderer.bones\": [\"#Bip001 Neck\"] }, \"children\": { \"Bip001 Neck\": {} } }");
		// Generation and its 40 frames run under German, so the parts and colours must come out
		// the same whatever the decimal separator is.
		InGerman(() => { cm.GenerateCharacter(Main); PlayerLoop.Step(40); });

		SkinnedMeshRenderer top = Part(girl, "TOP");
		Assert.Equal("top_180", top.sharedMesh.name);
		// The material name carries " (Instance)", so the part holds a copy of top_180's material.
		Assert.Equal("top_180 (Instance)", top.sharedMaterials[0].name);
		Assert.Same(girl.transform.Find("Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1"), Assert.Single(top.bones));
		Assert.Equal("hat_434_b", Part(girl, "HAT").sharedMesh.name);
		Assert.Equal("necklace_84", Part(girl, "NECKLACE").sharedMesh.name);
		Assert.Null(Part(girl, "DRESS").sharedMesh);
		// Front and back hair both take the colour 60, 40, 20 at full alpha.
		Assert.Equal(new Color(60 / 255f, 40 / 255f, 20 / 255f, 1), Part(girl, "FRONTHAIR").sharedMaterials[0].color);
		Assert.Equal(new Color(60 / 255f, 40 / 255f, 20 / 255f, 1), Part(girl, "BACKHAIR").sharedMaterials[0].color);

		Transform head = girl.transform.Find(HeadPath);
		Assert.Equal("eyeball_1", head.Find("DM_Leyeball/eyeballL").GetComponent<MeshRenderer>().sharedMaterials[0].mainTexture.name);
		Assert.Equal("eyeball_1", head.Find("DM_Reyeball/eyeballR").GetComponent<MeshRenderer>().sharedMaterials[0].mainTexture.name);
		Assert.Equal(new Color(1, 230 / 255f, 210 / 255f, 1), girl.transform.Find("body").GetComponent<SkinnedMeshRenderer>().sharedMaterials[0].color);
		MegaMorph morph = head.Find("head").GetComponent<MegaMorph>();
		// FloatEq lets each morph target differ from the expected value by up to 0.001.
		Assert.Equal(new[] { 30f, 10f, 0f, 20f }, new[] { "01", "02", "03", "04" }.Select(n => morph.GetChannel("head_lip_" + n).Target), new FloatEq());
		Assert.Equal(new[] { 20f, 10f, 30f }, new[] { "01", "02", "04" }.Select(n => morph.GetChannel("head_brow" + n).Target), new FloatEq());
		// Eye-shape targets are fractions times 99.9; for example 0.2 gives 19.98 and 0.1 gives
		// 9.99.
		Assert.Equal(new[] { 0.2f * 99.9f, 0.1f * 99.9f, 0.1f * 99.9f }, new[] { "head_eye01", "head_eye03", "head_eye02_0" }.Select(n => morph.GetChannel(n).Target), new FloatEq());
		// The face materials by slot: 0 skin texture, 1 rouge at alpha 128/255, 2 lip colour, 3
		// eye-shadow texture and colour, 4 eyelashes.
		Material[] face = head.Find("head").GetComponent<MeshRenderer>().sharedMaterials;
		Assert.Equal("skin_1", face[0].mainTexture.name);
		Assert.Equal(new Color(1, 120 / 255f, 120 / 255f, 128 / 255f), face[1].color);
		Assert.Equal(new Color(230 / 255f, 60 / 255f, 100 / 255f, 1), face[2].color);
		Assert.Equal("eyeshadow_2", face[3].mainTexture.name);
		Assert.Equal(new Color(90 / 255f, 140 / 255f, 200 / 255f, 128 / 255f), face[3].color);
		Assert.Equal("eyelash_2", face[4].mainTexture.name);

		// A changed item rebuilds only its part.
		top.sharedMesh = null;
		// The top's mesh was cleared just before. If generation rebuilt every part, the top would
		// get top_180 back, so a top that is still null shows that only the front hair was redone.
		Wear(56);
		cm.GenerateCharacter(Main);
		PlayerLoop.Step(40);
		Assert.Equal("fronthair_56", Part(girl, "FRONTHAIR").sharedMesh.name);
		Assert.Null(top.sharedMesh);

		// pose01 (two seconds) loops; each end is reported.
		Assert.True(girl.animation.isPlaying);
		Assert.NotNull(girl.animation.GetClip("pose01"));
		// Clip ends reported during generation are dropped so that only the looping ones are
		// counted.
		ends.Clear();
		// 4.1 seconds of a two-second loop ends it twice, at 2 and at 4; the extra 0.1 s keeps the
		// second end inside the run.
		PlayerLoop.RunFor(4.1f);
		Assert.Equal(new[] { "pose01", "pose01" }, ends);
	}

	[Fact]
	public void DefaultsTakeThePurchasedFacialItemsThenTheOutfitAndNameTheMissingSubcategories()
	{
		TestHost.Fresh();
		StartTests.StartGame();
		// A second purchased front hair, so the first default id can be 28 or 56.
		Main.owningItems.Add(Items.getItem(56));
		// One purchased facial item per subcategory in id order (front hair 28 or 56), then the fixed
		// outfit with one of its two variants.
		string s = CharacterManager.GenerateRandomDefaultWearingItemString();
		Assert.Matches("^(28|56),12,9,19,24,6,29,14,1,16,26,201,215,186,188,339,374,381,414,", s);
		Assert.True(s.EndsWith(",180,278,319") || s.EndsWith(",192,190,105"), s);
		// 1 + 18 + 3 = 22: the leading front hair, the fixed ids in the pattern and the three ids
		// of an outfit variant.
		Assert.Equal(22, CharacterManager.GenerateRandomDefaultWearingItem().Count);

		// After the start, the worn items cover every standard subcategory.
		Assert.Empty(CharacterManager.CheckForMissingStandardSubcategory(Main.wearingItems));
		List<Item> worn = Main.wearingItems.Where(i => i.itemId != 201 && i.itemId != 16).ToList();
		// Dropping items 201 and 16 leaves exactly subcategories 15 and 19 uncovered.
		Assert.Equal(new[] { 15, 19 }, CharacterManager.CheckForMissingStandardSubcategory(worn).Select(c => c.subcategoryid));
		// An empty list misses all 13 standard subcategories.
		Assert.Equal(13, CharacterManager.CheckForMissingStandardSubcategory(new List<Item>()).Count);

		// With the catalogue emptied, the leading facial ids drop out and the string starts at
		// 201.
		Items.allItems.Clear();
		Assert.StartsWith("201,", CharacterManager.GenerateRandomDefaultWearingItemString());
	}

	[Fact]
	public void ClothShopPlacesTheCharacterAndAHairColourClickRecoloursIt()
	{
		TestHost.Fresh();
		StartTests.StartGame();
		// The shop shows a character of its own, the one its hair colours find by name.
		SceneManager.SharedManager.LoadScene(Scenes.SHOP, true);
		PlayerLoop.Step();
		// The shop puts its character at this object's position, (1, 2, 3), as the assertion on
		// FEMALE shows.
		GameObject reference = new GameObject("CharacterReference");
		reference.transform.localPosition = new Vector3(1, 2, 3);
		new GameObject("Scene").AddComponent<ClothShopScene>();
		PlayerLoop.Step(40);
		GameObject girl = GameObject.Find("FEMALE");
		Assert.Equal(new Vector3(1, 2, 3), girl.transform.localPosition);
		Assert.Equal("top_180", Part(girl, "TOP").sharedMesh.name);

		// A hair colour that is not in the catalogue, with its colour written as "10_20_30_255";
		// the fifth swatch shows it as 10, 20, 30 at full alpha.
		Item extra = new Item(900, "Hair colour 900", true, 18, 0, 0, 0, 0, 0, 0, 0, -1, 0, "10_20_30_255", "", "");
		Items.allItems.Add(extra);
		Main.owningItems.AddRange(new[] { Items.getItem(2), Items.getItem(4), Items.getItem(5), extra });
		HairColorScrollListManager list = new GameObject("HairColors").AddComponent<HairColorScrollListManager>();
		list.SetSubcategory(ItemSubcategories.getSubcategory("HAIRCOLOR"));
		PlayerLoop.Step();
		Transform t = list.transform;
		// Swatches are 61 apart, starting at -96: -96 + 61 x 4 = 148 for the fifth.
		Assert.Equal(new[] { -96f, -35f, 26f, 87f, 148f }, Enumerable.Range(0, t.childCount).Select(i => t.GetChild(i).localPosition.x));
		Assert.Equal(new Color(10 / 255f, 20 / 255f, 30 / 255f, 1), t.GetChild(4).GetComponent<HairColorItem>().foreground.color);
		// The swatch itself has no UIPanel.
		Assert.Null(t.GetChild(4).GetComponent<UIPanel>());

		// Four swatches a step, between 0 and 96 - 148.
		list.goRight();
		PlayerLoop.RunFor(3);
		// Four swatches, 4 x 61 = 244, would overshoot, so the move stops at the bound 96 - 148 =
		// -52.
		Assert.Equal(-52f, t.localPosition.x);
		list.goLeft();
		PlayerLoop.RunFor(3);
		// -52 + 244 would pass the other bound, so the list stops at 0.
		Assert.Equal(0f, t.localPosition.x);

		// The swatch at index 1 stands for item 2, whose colour is 20, 20, 20.
		t.GetChild(1).GetComponent<HairColorItem>().ClickItem();
		PlayerLoop.Step(40);
		Assert.Same(Items.getItem(2), Main.wearingItemOfSubcategory(ItemSubcategories.getSubcategory("HAIRCOLOR")));
		Assert.Equal(new Color(20 / 255f, 20 / 255f, 20 / 255f, 1), Part(girl, "FRONTHAIR").sharedMaterials[0].color);
	}

	// The photo scene's objects as the scene holds them, with its backdrop list.
	static PhotoshotScrollListManager PhotoScene()
	{
		GameObject anchor = TestHost.BuildUICamera().transform.Find("Anchor").gameObject;
		GameObject bgAnchor = new GameObject("Anchor");
		bgAnchor.transform.parent = new GameObject("BGCamera").transform;
		// Both camera tweeners get a z displacement of 5; the zoom checks below read their
		// proportion.
		bgAnchor.AddComponent<PositionTweener>().zDisplacement = 5;
		new GameObject("BKCamera").AddComponent<PositionTweener>().zDisplacement = 5;
		new GameObject("GirlParent");
		new GameObject("CharacterReference");
		new GameObject("CharacterReferenceBF");
		GameObject panel = new GameObject("ScrollPanel");
		panel.AddComponent<UIDraggablePanel>();
		panel.AddComponent<UIGrid>();
		// The list gets the backdrop texture object, the UI anchor and the scroll panel through
		// its fields, not by name.
		PhotoshotScrollListManager list = new GameObject("ScrollList").AddComponent<PhotoshotScrollListManager>();
		list.sceneBgObj = new GameObject("SceneBG");
		list.sceneBgObj.AddComponent<UITexture>();
		list.uiCameraAnchorObj = anchor;
		list.scrollPanelT = panel;
		return list;
	}

	[Fact]
	public void BackdropsStageTheSceneAndSwapOnAClick()
	{
		TestHost.Fresh();
		StartTests.StartGame();
		// Backdrop 2 stages a second person, and boyfriend 1 is the one it shows.
		Main.CurrentBoyfriendId = 1;
		// Backdrop 1 needs content not yet downloaded, so backdrop 2 (two persons) is picked.
		Items.getItem(31).dlcId = 1;
		PhotoshotScrollListManager list = PhotoScene();
		InGerman(() => PlayerLoop.Step(5));
		Transform panel = list.scrollPanelT.transform, anchor = list.uiCameraAnchorObj.transform;
		PhotoBGItem one = panel.Find("Background 1").GetComponent<PhotoBGItem>(), two = panel.Find("Background 2").GetComponent<PhotoBGItem>();
		Assert.True(two.spriteTick.enabled);
		Assert.False(one.spriteTick.enabled);
		Assert.Equal(new Vector3(0, 1, -12), GameObject.Find("BKCamera").transform.position);
		// With two persons the girl stands at x -0.5 and the boyfriend at +0.5; backdrop 1 puts
		// her at the origin with no boyfriend.
		Assert.Equal(new Vector3(-0.5f, 0, 0), GameObject.Find("GirlParent").transform.position);
		GameObject bf = GameObject.Find("BOYFRIEND");
		Assert.Equal(new Vector3(0.5f, 0, 0), bf.transform.position);
		Assert.True(bf.animation.isPlaying);
		Assert.Equal("photobg_2", list.sceneBgObj.GetComponent<UITexture>().material.mainTexture.name);
		// The backdrop's foreground is created under the UI anchor, and its UIAnchor is given the
		// UI camera.
		Assert.Same(GameObject.Find("UICamera").GetComponent<Camera>(), anchor.Find("photobg_2_foreground").GetComponentInChildren<UIAnchor>().uiCamera);

		// A click is sent as the message OnClick.
		one.SendMessage("OnClick");
		PlayerLoop.Step(5);
		Assert.True(one.spriteTick.enabled);
		Assert.False(two.spriteTick.enabled);
		Assert.Null(GameObject.Find("BOYFRIEND"));
		Assert.Equal(new Vector3(0, 1, -10), GameObject.Find("BKCamera").transform.position);
		Assert.Equal(new Vector3(0, 0, 0), GameObject.Find("GirlParent").transform.position);
		Assert.Equal("photobg_1", list.sceneBgObj.GetComponent<UITexture>().material.mainTexture.name);
		Assert.Null(anchor.Find("photobg_2_foreground"));
		Assert.NotNull(anchor.Find("photobg_1_foreground"));

		PositionTweener bg = GameObject.Find("BGCamera/Anchor").GetComponent<PositionTweener>(), bk = GameObject.Find("BKCamera").GetComponent<PositionTweener>();
		list.zoomIn();
		PlayerLoop.Step(35);
		Assert.True(list.isZooming());
		// After zooming in, both camera tweeners have reached proportion 1; zooming out returns
		// them to 0.
		Assert.Equal(new[] { 1f, 1f }, new[] { bg.proportion, bk.proportion }, new FloatEq());
		list.zoomOut();
		PlayerLoop.Step(35);
		Assert.False(list.isZooming());
		Assert.Equal(new[] { 0f, 0f }, new[] { bg.proportion, bk.proportion }, new FloatEq());

		// A boyfriend whose mesh is neither in Resources nor downloaded: backdrop 2 is staged without him.
		Main.CurrentBoyfriendId = 2;
		// The Step lets the destruction take effect, so the later Find shows that backdrop 2 made
		// no new boyfriend.
		UnityEngine.Object.Destroy(bf);
		PlayerLoop.Step();
		two.SendMessage("OnClick");
		PlayerLoop.Step(5);
		Assert.Null(GameObject.Find("BOYFRIEND"));
		Assert.Equal(new Vector3(0, 1, -12), GameObject.Find("BKCamera").transform.position);
		Assert.Equal(new Vector3(-0.5f, 0, 0), GameObject.Find("GirlParent").transform.position);
		Assert.NotNull(anchor.Find("photobg_2_foreground"));
	}

	[Fact]
	public void ItemCaptureWritesAnIconPerNecklaceAndTheStressTestCounts()
	{
		string dir = TestHost.Fresh();
		StartTests.StartGame();
		string cwd = Directory.GetCurrentDirectory();
		// The capture writes its PNGs into the current directory, so the test moves it to the
		// fresh folder and restores it in finally.
		Directory.SetCurrentDirectory(dir);
		try
		{
			new GameObject("whitedoll");
			ZItemCapture capture = new GameObject("Capture").AddComponent<ZItemCapture>();
			PlayerLoop.Step(60);
			// Only the necklaces with a part prefab are shot, 512 x 512 each.
			Assert.Equal(new[] { "101_icon.png", "381_icon.png" }, Directory.GetFiles(dir, "*_icon.png").Select(Path.GetFileName).OrderBy(f => f));
			byte[] png = File.ReadAllBytes(Path.Combine(dir, "381_icon.png"));
			// In a PNG the IHDR width is the big-endian int at bytes 16 to 19; bytes 18 and 19
			// hold its low 16 bits, 0x02 0x00 for 512.
			Assert.Equal(512, png[18] << 8 | png[19]);
			capture.gFileName = "single";
			capture.StartCoroutine(capture.SingleCapture());
			PlayerLoop.Step(2);
			// SingleCapture writes gFileName with ".png" added.
			Assert.True(File.Exists(Path.Combine(dir, "single.png")));
		}
		finally
		{
			Directory.SetCurrentDirectory(cwd);
		}

		new GameObject("cCount").AddComponent<UILabel>();
		GameObject stress = new GameObject("Stress");
		stress.AddComponent<CharacterStressTest>();
		stress.SendMessage("Generate");
		stress.SendMessage("Generate");
		// Two Generate messages give a count of 2 on the cCount label.
		Assert.Equal("Characters: 2", GameObject.Find("cCount").GetComponent<UILabel>().text);
	}

	[Fact]
	public void PartsMissingEverywhereStayNoneItemsClearAndDownloadedTexturesApply()
	{
		string dir = TestHost.Fresh();
		StartTests.StartGame();
		GameObject girl = ShowKeptCharacter();
		CharacterManager cm = girl.GetComponent<CharacterManager>();
		cm.GenerateCharacter(Main);
		PlayerLoop.Step(40);
		// Necklace 204 has no prefab and no bundle; top 107 and the new front hair are none items; the
		// new shoe's texture is a downloaded PNG named without its spaces.
		Item shoe = new Item(901, "Shoe 901", true, 14, 0, 0, 0, 0, 0, 0, 0, -1, 0, "shoes_105", "my shoe", "");
		Item noHair = new Item(902, "No fronthair", true, 1, 0, 0, 0, 0, 0, 0, 0, -1, 0, "Null", "", "");
		Items.allItems.Add(shoe);
		Items.allItems.Add(noHair);
		// A 3 x 1 image, so a texture width of 3 proves that the downloaded file was applied.
		File.WriteAllBytes(Path.Combine(dir, "myshoe.png"), new Texture2D(3, 1).EncodeToPNG());
		Wear(204, 107, 7);
		Main.wearItem(shoe);
		Main.wearItem(noHair);
		cm.GenerateCharacter(Main);
		PlayerLoop.Step(40);
		// Necklace 204 is found nowhere, and the part still shows necklace_381 rather than being
		// cleared.
		Assert.Equal("necklace_381", Part(girl, "NECKLACE").sharedMesh.name);
		Assert.Null(Part(girl, "TOP").sharedMesh);
		// The none item 107 clears the top's materials as well as its mesh.
		Assert.Empty(Part(girl, "TOP").sharedMaterials);
		Assert.Equal("shoes_105", Part(girl, "SHOES").sharedMesh.name);
		Assert.Equal(3, Part(girl, "SHOES").sharedMaterials[0].mainTexture.width);
		Assert.Empty(Part(girl, "FRONTHAIR").sharedMaterials);
		// The eyes now show eyeball_2, where the first generation test gave eyeball_1.
		Assert.Equal("eyeball_2", girl.transform.Find(HeadPath + "/DM_Leyeball/eyeballL").GetComponent<MeshRenderer>().sharedMaterials[0].mainTexture.name);
	}

	[Fact]
	public void AQueuedClipPlaysOnceAfterTheCurrentOneAndEachEndIsReported()
	{
		TestHost.Fresh();
		StartTests.StartGame();
		CharacterManager cm = ShowKeptCharacter().GetComponent<CharacterManager>();
		List<string> ends = new List<string>();
		cm.onAnimEnd = ends.Add;
		cm.PlayAnimation("BF_photo");
		// pose01 waits behind BF_photo; five seconds is long enough for both clips to end, after
		// which the queue is empty.
		cm.QueueAnimation("pose01", false);
		Assert.Equal("BF_photo", cm.CurrAnimationName());
		PlayerLoop.RunFor(5);
		Assert.Equal(new[] { "BF_photo", "pose01" }, ends);
		Assert.Empty(cm.animationQueue);
	}

	// Photo mode as the game enters it, with the photo scene's own objects.
	static PhotoshotScene PhotoMode()
	{
		ShowKeptCharacter();
		PhotoScene();
		GameObject go = new GameObject("PhotoshotScene");
		PhotoshotScene scene = go.AddComponent<PhotoshotScene>();
		scene.scrollPanelGroup = new GameObject("ScrollPanelGroup");
		AnchorTweener slide = scene.scrollPanelGroup.AddComponent<AnchorTweener>();
		// The panel group starts at y -200 and slides by -300, so once out it stands at -500.
		slide.forwardSlidesOut = true;
		slide.yDisplacement = -300f;
		scene.scrollPanelGroup.transform.localPosition = new Vector3(0, -200, 0);
		scene.uiPanel = new GameObject("UIPanel");
		scene.showPanelButton = new GameObject("ShowPanelButton").AddComponent<UISprite>();
		scene.flashPanel = new GameObject("Flash");
		UISprite flash = scene.flashPanel.AddComponent<UISprite>();
		// The flash fade-in starts disabled: after a delay of 0.05 s it takes alpha from 0 to 1 in
		// 0.25 s and then sends OnFlashed to the scene object.
		TweenAlpha fadeIn = scene.flashPanel.AddComponent<TweenAlpha>();
		fadeIn.enabled = false;
		fadeIn.delay = 0.05f; fadeIn.duration = 0.25f; fadeIn.from = 0; fadeIn.to = 1;
		fadeIn.eventReceiver = go;
		fadeIn.callWhenFinished = "OnFlashed";
		PlayerLoop.Step(40);
		return scene;
	}

	[Fact]
	public void PhotoModeFlashesShootsAndSavesSharesOrDiscardsTheShot()
	{
		string dir = TestHost.Fresh();
		StartTests.StartGame();
		// The bridge's external storage path is answered with the fresh folder, so saved photos
		// land there.
		AndroidJavaObject.Answers[UtilsHelper.UtilsBridgeClass + ".getExternalStoragePath"] = dir;
		PhotoshotScene scene = PhotoMode();
		UISprite flash = scene.flashPanel.GetComponent<UISprite>();
		GameObject girl = Globals.globalCharacter;
		Assert.Same(GameObject.Find("GirlParent").transform, girl.transform.parent);
		Assert.Equal("top_180", Part(girl, "TOP").sharedMesh.name);
		// Entering photo mode keeps a copy of the worn items in wearingBackup.
		Assert.Equal(Main.wearingItems, Globals.wearingBackup);

		AudioSource.Played.Clear();
		scene.CameraButtonClicked();
		Assert.Equal(new[] { "take_photo" }, AudioSource.Played);
		PlayerLoop.Step(6);
		// Six frames in, the flash is fading in; one second later it is back to 0 and the UI is
		// hidden for the shot.
		Assert.True(flash.alpha > 0);
		PlayerLoop.RunFor(1);
		Assert.Equal(0f, flash.alpha);
		Assert.False(scene.uiPanel.activeSelf);
		Assert.False(scene.scrollPanelGroup.activeSelf);
		PhotoshotPreviewPopup popup = GameObject.Find("PhotoshotPreviewPopup").GetComponent<PhotoshotPreviewPopup>();
		// The screenshot has the screen's size.
		Assert.Equal(new[] { Screen.width, Screen.height }, new[] { popup.screenshotTexture.width, popup.screenshotTexture.height });
		Assert.Same(popup.screenshotTexture, popup.GetComponent<UITexture>().material.mainTexture);
		popup.SaveClicked();
		PlayerLoop.Step();
		string png = Assert.Single(Directory.GetFiles(dir, "photo_*.png"));
		// Saving writes one photo_*.png and asks the bridge to scan that path.
		Assert.Contains(AndroidJavaObject.Calls, c => c.Method == "scanImages" && (string)c.Args[0] == png);
		Assert.True(scene.uiPanel.activeSelf);
		Assert.Null(GameObject.Find("PhotoshotPreviewPopup"));

		scene.CameraButtonClicked();
		PlayerLoop.RunFor(1);
		popup = GameObject.Find("PhotoshotPreviewPopup").GetComponent<PhotoshotPreviewPopup>();
		popup.ShareClicked();
		PlayerLoop.Step();
		SharePhotoPopup share = GameObject.Find("SharePhotoPopup").GetComponent<SharePhotoPopup>();
		Assert.Same(popup.screenshotTexture, share.screenshotTexture);
		Main.googlePlusElement.socialId = "gp7";
		GooglePlusManager.SharedManager.ReloadUserId();
		share.ShareClicked();
		// Sharing before the sign-in finishes makes no sharePhotos call; signing in as gp7 then
		// sends one, with a file in the fresh folder.
		Assert.DoesNotContain(AndroidJavaObject.Calls, c => c.Method == "sharePhotos");
		NetworkTests.SignInAs("gp7");
		string shared = (string)AndroidJavaObject.Calls.Single(c => c.Method == "sharePhotos").Args[0];
		Assert.True(shared.StartsWith(dir) && File.Exists(shared));
		Assert.True(scene.uiPanel.activeSelf);
		scene.CameraButtonClicked();
		PlayerLoop.RunFor(1);
		Assert.False(scene.uiPanel.activeSelf);
		GameObject.Find("PhotoshotPreviewPopup").GetComponent<PhotoshotPreviewPopup>().DiscardClicked();
		Assert.True(scene.uiPanel.activeSelf);

		// The panel button turns over and slides the panel out by its displacement, back, and out again.
		scene.ShowPanelButtonClicked();
		// The button is turned by 180 degrees about z, compared to 3 decimals.
		Assert.Equal(180f, scene.showPanelButton.transform.localEulerAngles.z, 3);
		PlayerLoop.RunFor(1);
		// -200 + -300 = -500.
		Assert.Equal(-500f, scene.scrollPanelGroup.transform.localPosition.y);
		scene.HidePanelClicked();
		PlayerLoop.RunFor(1);
		Assert.Equal(Quaternion.identity, scene.showPanelButton.transform.localRotation);
		Assert.Equal(-200f, scene.scrollPanelGroup.transform.localPosition.y);
		scene.ShowPanelButtonClicked();
		PlayerLoop.RunFor(1);
		Assert.Equal(-500f, scene.scrollPanelGroup.transform.localPosition.y);

		// Back home, then photo mode again with the same kept character.
		scene.BackButtonClicked();
		PlayerLoop.Step();
		// Going home deactivates the kept character rather than destroying it, so photo mode can
		// use it again.
		Assert.False(girl.activeSelf);
		// The backup is cleared so that the next assertion shows photo mode filling it again.
		Globals.wearingBackup.Clear();
		PhotoMode();
		Assert.Same(GameObject.Find("GirlParent").transform, Globals.globalCharacter.transform.parent);
		Assert.Same(girl, Globals.globalCharacter);
		Assert.Equal(Main.wearingItems, Globals.wearingBackup);
	}

	[Fact]
	public void MusicLoopsAcrossScenes()
	{
		TestHost.Fresh();
		StartTests.StartGame();
		AudioSource.Played.Clear();
		SoundManager.SharedManager.ChangeMusic("take_photo");
		Application.LoadLevel((int)Scenes.HOME);
		PlayerLoop.RunFor(3);
		// The music is started once and not restarted by the scene change, and it is still playing
		// three seconds later.
		Assert.Equal(new[] { "take_photo" }, AudioSource.Played);
		Assert.True(SoundManager.SharedManager.GetComponent<AudioSource>().isPlaying);
	}

	class FloatEq : IEqualityComparer<float>
	{
		public bool Equals(float a, float b) { return System.Math.Abs(a - b) < 0.001f; }
		/// <summary>
		/// A constant hash keeps values that Equals treats as equal in the same bucket, as the
		/// comparer's contract requires.
		/// </summary>
		public int GetHashCode(float f) { return 0; }
	}
}
