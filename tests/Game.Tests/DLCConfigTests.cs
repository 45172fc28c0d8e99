/*
 * Builds a DLC config from one fixed server JSON with one element of each kind, then checks the
 * decoded fields and the config's validity check. Convert decodes that JSON, can drop or replace
 * one field of one section first, and passes the sections to DLCConfig before ConvertToListInside
 * turns them into typed lists. Each rejection case changes a single field and expects
 * CheckValidity to return false.
 */
using System.Collections;
using Xunit;

public class DLCConfigTests
{
	// One of each kind, as the server sends it (the shape DLCConfigs.Load decodes).
	internal const string Json = """
		{"dlcId": 3, "dlcVersion": "1.1", "isAppUpdate": 0, "dlcItems": {
		 "Items": {"1": {"itemId": 900, "itemName": "Star Hat", "visibility": "true", "subcategoryId": 23, "price": 100,
		   "gems": 0, "requiredLevel": 2, "charisma": "3,5", "dlcId": 3, "meta": "hat_star",
		   "itemPackages": {"1": {"hashValue": "ab12", "url": "http:\\/\\/host\\/hat_star.dlc"}}}},
		 "Rewards": {"1": {"rewardId": 900, "remainder": -1, "coins": 10, "gems": 0, "exp": 5, "energy": 0,
		   "itemIds": "900", "skills": "0,1,0,0,0"}},
		 "Jobs": {"1": {"jobId": 90, "activityId": 90, "sortOrder": 1, "levelRequired": 1, "expireTime": 0,
		   "visibleForSkill": "0", "title": "Shoot", "timeRequired": 60, "timeLeft": 60, "gemsToFinish": 2, "rewardId": 900}},
		 "ItemConflicts": {"1": {"conflictId1": 23, "conflictId2": 900, "conflictType": "S2I", "conflictAction": "DESTROY"}},
		 "Shops": {"1": {"shopId": 2, "items": "900"}},
		 "Boyfriends": {"1": {"boyfriendId": 30, "boyfriendName": "Leo", "boyfriendTitle": "Painter", "flirtExp": 0,
		   "flirtExpMax": 10000, "charismaRequired": 0, "rewardTimer": -1, "meshName": "BF_painter_mesh", "dlcId": 3,
		   "flirtCost": "1,300,2", "flirtRepeat": "30,20,15", "instantGiftCost": "0,79,479", "location": "1,2",
		   "rewardIds": "900,900,900", "rewardClaimed": "0,0,0"}},
		 "Packages": {"1": {"itemPackageId": 5, "platform": "android", "hashValue": "cd34", "url": "http://host/p.dlc", "dlcId": 3}}}}
		""";

	/// <summary>
	/// With no arguments the JSON is left as it is; section and key pick element "1" of that
	/// section, and value replaces that field or, when null, removes it.
	/// </summary>
	static DLCConfig Convert(string section = null, string key = null, string value = null)
	{
		// The item, reward and config registries are static, so they are cleared first to keep
		// entries from other tests out of each conversion.
		Items.allItems.Clear();
		Rewards.rewardsList.Clear();
		DLCConfigs.allDlcConfigs.Clear();
		// The JSON is decoded again on every call, so a change made to one element never carries
		// over into the next case.
		Hashtable hash = (Hashtable)MiniJSON.JsonDecode(Json);
		Hashtable d = (Hashtable)hash["dlcItems"];
		if (section != null)
		{
			Hashtable element = (Hashtable)((Hashtable)d[section])["1"];
			// The changed values are strings, such as "12.5" for an integer field, so the check
			// must parse them rather than rely on the JSON type.
			if (value == null) element.Remove(key); else element[key] = value;
		}
		DLCConfig c = new DLCConfig(int.Parse(hash["dlcId"].ToString()), hash["dlcVersion"].ToString(),
			(Hashtable)d["Items"], (Hashtable)d["Rewards"], (Hashtable)d["Jobs"], (Hashtable)d["ItemConflicts"],
			(Hashtable)d["Shops"], (Hashtable)d["Boyfriends"], (Hashtable)d["Packages"]);
		c.ConvertToListInside();
		return c;
	}

	[Fact]
	public void ConvertsEveryKindAndAcceptsIt()
	{
		DLCConfig c = Convert();
		Item item = Assert.Single(c.items);
		// Charisma "3,5" splits into sexy 3 and lively 5, and visibility "true" becomes the bool
		// true. The item gives no rewardId, so -1 is expected.
		Assert.Equal(new object[] { 900, "Star Hat", true, 23, 3, 5, -1, 3 },
			new object[] { item.itemId, item.itemName, item.visibility, item.subCategoryId, item.sexy, item.lively, item.rewardId, item.dlcId });
		// The escaped slashes in the package URL come out as plain "/".
		Assert.Equal("http://host/hat_star.dlc", Assert.Single(item.bundleUrls));
		// The skills text "0,1,0,0,0" becomes five integers in order.
		Assert.Equal(new[] { 0, 1, 0, 0, 0 }, Assert.Single(c.rewards).skills.skill);
		Assert.Equal(900, Assert.Single(c.jobs).rewardId);
		ItemConflictDB conflict = Assert.Single(c.itemConflictDBs);
		Assert.Equal(ItemConflicts.ConflictType.S2I, conflict.conflictType);
		Assert.Equal(ItemConflicts.ConflictAction.DESTROY, conflict.action);
		Assert.Equal(new[] { 900 }, Assert.Single(c.shops).itemIds);
		Boyfriend bf = Assert.Single(c.boyfriends);
		Assert.Equal("Painter", bf.title);
		Assert.Equal(new[] { 1, 2 }, bf.location);
		Assert.Equal(new[] { 30, 20, 15 }, bf.flirtRepeat);
		Assert.Equal("cd34", Assert.Single(c.packages).hashValue);
		Assert.True(c.CheckValidity());
	}

	// Missing, non-integer or unknown values are each refused (null value = field left out).
	[Theory]
	[InlineData("Items", "itemName", null)]
	[InlineData("Items", "subcategoryId", "99")]
	[InlineData("Items", "price", "12.5")]
	[InlineData("Items", "charisma", "3")]
	[InlineData("Rewards", "coins", null)]
	[InlineData("Rewards", "itemIds", "900,")]
	[InlineData("Jobs", "visibleForSkill", null)]
	[InlineData("Jobs", "rewardId", "901")]
	[InlineData("ItemConflicts", "conflictType", "X2Y")]
	[InlineData("ItemConflicts", "conflictId1", "99")]
	[InlineData("Shops", "items", "900,,900")]
	[InlineData("Boyfriends", "meshName", null)]
	[InlineData("Boyfriends", "flirtCost", "1,x,2")]
	[InlineData("Boyfriends", "location", "")]
	[InlineData("Boyfriends", "rewardIds", "900,900,7")]
	[InlineData("Packages", "url", null)]
	public void RejectsBadField(string section, string key, string value)
	{
		// A single bad field is enough to make the whole config fail its check.
		Assert.False(Convert(section, key, value).CheckValidity());
	}
}
