using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Xunit;

public class CatalogueTests
{
	// Categories by id or exact name, their subcategories; subcategories by id or any-case name.
	[Fact]
	public void CategoryAndSubcategoryLookups()
	{
		Assert.Equal("Hand Bags", ItemCategories.getCategory((int)ItemCategories.Id.HANDBAGS).categoryName);
		Assert.Equal(7, ItemCategories.getCategory("Hand Bags").categoryId);
		Assert.Null(ItemCategories.getCategory("hand bags"));
		Assert.Null(ItemCategories.getCategory(99));
		Assert.Equal("SKIRT", ItemCategories.getListOfSubcategoriesByCategory((int)ItemCategories.Id.BOTTOM).Single().subcategoryName);
		Assert.Null(ItemCategories.getListOfSubcategoriesByCategory(99));
		Assert.DoesNotContain(ItemCategories.allCategories, c => c.listOfSubcategories.Contains(null));
		Assert.Equal("TROUSERS", ItemSubcategories.getSubcategory(26).subcategoryName);
		Assert.Equal(6, ItemSubcategories.getSubcategory("eyeBall").subcategoryid);
		Assert.Null(ItemSubcategories.getSubcategory(99));
		Assert.Null(ItemSubcategories.getSubcategory("nothing"));
		Assert.Equal("9,10,11,13", ItemSubcategories.getSubcategory((int)ItemSubcategories.Id.BRA).subcatsToHide);
	}

	static readonly MethodInfo Clone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.NonPublic | BindingFlags.Instance);

	static void Seed(int rewardTimer)
	{
		Boyfriends.boyfriendsList = Boyfriends.initialBoyfriendsList.ConvertAll(b => (Boyfriend)Clone.Invoke(b, null));
		foreach (Boyfriend b in Boyfriends.boyfriendsList) b.rewardTimer = rewardTimer;
	}

	static int[] Picks(System.Func<Boyfriend> pick)
	{
		HashSet<int> ids = new HashSet<int>();
		for (int i = 0; i < 100; i++) { Boyfriend b = pick(); ids.Add(b == null ? -1 : b.boyfriendId); }
		return ids.OrderBy(i => i).ToArray();
	}

	// A free suitor at the place whom the charisma allows, not excluded; if none, any suitor of that
	// place who is not excluded; none at the place gives null.
	[Fact]
	public void BoyfriendByPlaceAndCharisma()
	{
		Seed(-1);
		List<Boyfriend> none = new List<Boyfriend>();
		Assert.Equal(new[] { 3, 8 }, Picks(() => Boyfriends.GetBoyfriendByCriteria(3, 0, none)));
		List<Boyfriend> skip = new List<Boyfriend> { Boyfriends.GetBoyfriend(3), Boyfriends.GetBoyfriend(8) };
		Assert.Equal(new[] { 18 }, Picks(() => Boyfriends.GetBoyfriendByCriteria(4, 40, skip)));
		Assert.Equal(new[] { -1 }, Picks(() => Boyfriends.GetBoyfriendByCriteria(5, 100, none)));
		Seed(3600); // all busy: falls back to anyone at the place
		skip = new List<Boyfriend> { Boyfriends.GetBoyfriend(1) };
		Assert.Equal(new[] { 2, 7, 11, 13, 17, 20 }, Picks(() => Boyfriends.GetBoyfriendByCriteria(1, 100, skip)));
	}

	// By charisma alone: allowed suitors whose flirt experience is below its maximum.
	[Fact]
	public void BoyfriendByCharisma()
	{
		Seed(-1);
		Assert.Equal(new[] { 1, 2, 3, 8 }, Picks(() => Boyfriends.GetBoyfriendByCriteria(39)));
		Boyfriends.GetBoyfriend(1).flirtExp = 10000;
		Assert.Equal(new[] { 2, 3, 8, 7, 11, 13, 18 }.OrderBy(i => i), Picks(() => Boyfriends.GetBoyfriendByCriteria(40)));
		Assert.Equal(new[] { -1 }, Picks(() => Boyfriends.GetBoyfriendByCriteria(-1)));
	}
}
