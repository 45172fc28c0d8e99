/*
 * Tests Features' lookups of running promotions, Feature.isRunning over a period string, the
 * fallback for an unknown type, and the comma-list converters. F builds a Feature from just an id,
 * type, period and id lists, with the other constructor values fixed.
 */
using System;
using System.Collections.Generic;
using Xunit;

public class FeaturesTests
{
	/// <summary>
	/// A period wide enough to contain the moment the tests run.
	/// </summary>
	const string Now = "2000-1-1|2100-1-1";

	static Feature F(int id, string type, string period, int[] items, int[] shops, int[] subcats, params string[] iap)
	{
		return new Feature(id, "Sale " + id, type, 0, 0, 20, period, new List<int>(items), new List<int>(shops), new List<int>(subcats), new List<string>(iap));
	}

	// Only running promotions are found, each lookup by its own type's ids, first match in list order.
	[Fact]
	public void LookupsFindRunningPromotions()
	{
		Features.featuresList = new List<Feature> {
			F(1, "shop", "2000-1-1|2001-1-1", new int[0], new[] { 2 }, new int[0]),
			F(2, "shop", Now, new int[0], new[] { 2 }, new int[0]),
			F(3, "shopsubcat", Now, new int[0], new[] { 2 }, new[] { 9 }),
			F(4, "item", Now, new[] { 93 }, new int[0], new[] { 10 }),
			F(5, "iap", Now, new int[0], new int[0], new int[0], "pack.small", "pack.big"),
		};
		// Feature 1 has ended, so even a lookup by its id gives null.
		Assert.Null(Features.GetFeature(1));
		Assert.Equal(4, Features.GetFeature(4).featureId);
		// Shop 2 matches feature 1 first in list order but that one has ended, so the running
		// feature 2 is returned.
		Assert.Equal(2, Features.GetFeatureOfShop(new Shop(2)).featureId);
		Assert.Null(Features.GetFeatureOfShop(new Shop(3)));
		// A shopsubcat feature needs both the shop and the subcategory to match.
		Assert.Equal(3, Features.GetFeatureOfShopCat(new Shop(2), ItemSubcategories.getSubcategory(9)).featureId);
		Assert.Null(Features.GetFeatureOfShopCat(new Shop(2), ItemSubcategories.getSubcategory(10)));
		// An item feature matches either by item id (93) or by the item's subcategory (10).
		Assert.Equal(4, Features.GetFeatureOfItem(new Item(93) { subCategoryId = 1 }).featureId);
		Assert.Equal(4, Features.GetFeatureOfItem(new Item(7) { subCategoryId = 10 }).featureId);
		// With no item feature for subcategory 9, the shopsubcat feature 3 is found through that
		// subcategory.
		Assert.Equal(3, Features.GetFeatureOfItem(new Item(8) { subCategoryId = 9 }).featureId);
		Assert.Null(Features.GetFeatureOfItem(new Item(8) { subCategoryId = 11 }));
		Assert.Equal(5, Features.GetFeatureOfIAPPackageId("pack.big").featureId);
		Assert.Null(Features.GetFeatureOfIAPPackageId("pack.other"));
	}

	// Running strictly between the two dates (UTC midnight); a bad period throws.
	[Theory]
	[InlineData("2000-1-1|2100-1-1", true)]
	[InlineData("2000-1-1|2001-12-31", false)]
	[InlineData("2099-1-1|2100-1-1", false)]
	public void IsRunningInsideItsPeriod(string period, bool running)
	{
		// The second period ended in 2001 and the third starts in 2099, so only the first contains
		// now.
		Assert.Equal(running, F(1, "item", period, new int[0], new int[0], new int[0]).isRunning());
	}

	[Fact]
	public void MalformedPeriodAndUnknownType()
	{
		// The unknown type "bundle" falls back to ITEM. A period without '|' has no second part,
		// so isRunning throws.
		Feature f = F(1, "bundle", "2000-1-1", new int[0], new int[0], new int[0]);
		Assert.Equal(Feature.FEATURETYPE.ITEM, f.featureType);
		Assert.Throws<IndexOutOfRangeException>(() => f.isRunning());
	}

	// Lists are stored comma-joined; unparsable numbers are dropped, names keep their spaces.
	[Fact]
	public void ListConverters()
	{
		Assert.Equal("3,7", Features.intListToString(new List<int> { 3, 7 }));
		Assert.Equal(string.Empty, Features.intListToString(new List<int>()));
		// "x" cannot be parsed and is dropped, while 3 and 7 are kept in order.
		Assert.Equal(new[] { 3, 7 }, Features.stringToIntList("3,x,7"));
		Assert.Empty(Features.stringToIntList(null));
		Assert.Empty(Features.stringToIntList(string.Empty));
		Assert.Equal("a,b", Features.stringListToString(new List<string> { "a", "b" }));
		// Items are not trimmed, so " b" keeps its leading space.
		Assert.Equal(new[] { "a", " b" }, Features.stringToStringList("a, b"));
		Assert.Empty(Features.stringToStringList(null));
	}
}
