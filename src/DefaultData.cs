/*
 * Holds the shop catalogue in static lists. A static constructor builds four built-in shops into
 * initialShopsList, Load replaces shopsList with the rows of the Shops table, and Save writes each
 * shop in shopsList back to that table. The lookup helpers read only shopsList, so they find
 * nothing until Load has filled it. Each Shop can keep its items both as IDs and as Item objects.
 * The shops built here resolve their IDs through Items.getItem while the static constructor runs,
 * which happens the first time Shops is used.
 */
using System.Collections.Generic;

public class Shops {
	public static List<Shop> shopsList = new List<Shop> ();
	public static List<Shop> initialShopsList;

	static Shops () {
		shopsList = new List<Shop> ();

		List<Shop> shops = new List<Shop> ();

		// sporty store
		shops.Add (new Shop (1, "I Love Sports", new List<int> { 303, 261, 267, 106, 249, 250, 251, 276, 289, 302, 308, 329, 87, 100, 102, 226, 234, 280, 309, 325, 328, 342, 88, 99, 227, 317, 318, 322, 323, 326, 341 },
			"SuperstarStory_SportyStore", "ShopIcon1", string.Empty
		));

		// celebrity style
		shops.Add (new Shop (2, "Celebrity Style", new List<int> { 394, 405, 401, 254, 277, 321, 299, 345, 96, 193, 228, 232, 255, 275, 301, 314, 324, 330, 332, 335, 349, 381, 382, 383, 384, 385, 386, 387, 388, 389, 397, 398, 415, 421, 434, 435, 463, 466, 83, 97, 103, 194, 306, 315, 331, 350, 390, 391, 392, 395, 396, 400, 402, 403, 406, 418, 432, 442, 451, 458, 461, 465, 448, 81, 82, 84, 85, 86, 89, 191, 253, 256, 257, 258, 259, 260, 264, 281, 282, 292, 294, 295, 304, 305, 337, 338, 347, 348, 356, 359, 361, 375, 376, 377, 378, 379, 380, 404, 407, 408, 409, 411, 412, 413, 425, 431, 443, 445, 447, 449, 452, 453, 457, 459, 460, 462, 469, 90, 91, 262, 263, 265, 266, 269, 270, 271, 272, 273, 274, 279, 283, 284, 290, 293, 296, 297, 307, 310, 311, 312, 316, 333, 352, 410, 437, 444, 450, 454, 470 },
			"SuperstarStory_SportyStore", "ShopIcon2", string.Empty
		));

		// secret garden
		shops.Add (new Shop (3, "Secret Garden", new List<int> { 197, 198, 200, 202, 214, 221, 222, 223, 183, 195, 196, 204, 210, 211, 212, 218, 199, 203, 205, 206, 207, 208, 213, 216, 217, 220, 224, 225 },
			"SuperstarStory_ElegantStore", "ShopIcon3", string.Empty
		));

		// red carpet
		shops.Add (new Shop (4, "Red Carpet", new List<int> { 22, 23, 3, 20, 92, 98, 334, 343, 416, 420, 422, 423, 428, 430, 94, 95, 235, 237, 238, 239, 240, 241, 242, 243, 245, 246, 247, 248, 340, 344, 357, 360, 364, 369, 419, 429, 436, 438, 439, 440, 446, 455, 467, 468 },
			"SuperstarStory_ElegantStore", "ShopIcon4", string.Empty
		));

		// Only initialShopsList receives the built-in shops; shopsList stays empty here.
		initialShopsList = shops;
	}

	/// <summary>
	/// Save this instance.
	/// </summary>
	public static void Save () {
		// Without an initialized database, Save writes nothing and returns without reporting
		// anything.
		if (!DatabaseManager.SharedManager.IsInitialized) {
			return;
		}

		foreach (Shop s in shopsList) {

			string sqlSelect = "SELECT * FROM Shops WHERE shopId = '" + s.shopId + "'";

			List<string> updateQueries = new List<string> ();
			// An update and an insert are built for every shop and passed to UpdateOrInsert
			// together with the select on shopId. Text fields go through EscapeSql, while shopId
			// and the comma-joined item list are concatenated as they are.
			updateQueries.Add ("UPDATE Shops SET " +
			"  shopName = '" + EscapeSql (s.shopName) + "', " +
			"  itemId = '" + Items.itemListToString (s.items) + "', " +
			"  bgmFilename = '" + EscapeSql (s.bgmFilename) + "', " +
			"  iconName = '" + EscapeSql (s.iconName) + "', " +
			"  hideSubcats = '" + EscapeSql (s.hideSubcats) + "' " +
			"WHERE shopId = " + s.shopId);

			List<string> insertQueries = new List<string> ();
			insertQueries.Add (
				"INSERT INTO Shops (shopid, shopName,itemId, bgmFilename, iconName, hideSubcats) VALUES (" + s.shopId + " , '" + EscapeSql (s.shopName) + "' , '" + Items.itemListToString (s.items) + "' , '" + EscapeSql (s.bgmFilename) + "' , '" + EscapeSql (s.iconName) + "' , '" + EscapeSql (s.hideSubcats) + "')");

			DatabaseManager.SharedManager.UpdateOrInsert (sqlSelect, updateQueries, insertQueries);
		}
	}

	/// <summary>
	/// Doubles each single quote so the value stays inside its quoted SQL literal; for example,
	/// Kid's Corner becomes Kid''s Corner. Null stays null, and string concatenation then writes it
	/// as an empty value ''.
	/// </summary>
	private static string EscapeSql (string value) {
		return value == null ? null : value.Replace ("'", "''");
	}

	/// <summary>
	/// Load this instance.
	/// </summary>
	public static void Load () {
		// Clearing first makes each Load replace the list rather than append to it.
		shopsList.Clear();

		SQLiteQuery qr;
		string query;

		query = "SELECT * FROM Shops";
		qr = new SQLiteQuery(DatabaseManager.SharedManager.db, query);

		while (qr.Step())
		{
			// Uses the ID-list constructor, so the items in each row are resolved through
			// Items.getItem in the order stored in the itemId column.
			shopsList.Add (new Shop(qr.GetInteger ("shopId"), qr.GetString("shopName"), Items.stringToItemList(qr.GetString("itemId")), qr.GetString("bgmFilename"), qr.GetString("iconName"), qr.GetString("hideSubcats")));
		}

		qr.Release();
	}

	/// <summary>
	/// Shops the list to string.
	/// </summary>
	/// <returns>The list to string.</returns>
	/// <param name="list">List.</param>
	public static string itemListToString(List<int> list){
		// Joins the IDs with commas and no spaces; for example, {5, 12, 7} gives "5,12,7". An
		// empty list gives an empty string, and a null list throws in the foreach.
		string itemStr = string.Empty;

		foreach (int itemId in list) {
			if (!itemStr.Equals (string.Empty)) {
				itemStr += ",";
			}
			itemStr += string.Empty + itemId;
		}

		return itemStr;
	}

	/// <summary>
	/// Gets the shop by identifier.
	/// </summary>
	/// <returns>The shop by identifier.</returns>
	/// <param name="id">Identifier.</param>
	public static Shop GetShopById(int id) {
		// Linear scan that returns the first shop with a matching ID, or null when none matches or
		// shopsList is empty.
		foreach (Shop s in shopsList) {
			if (id ==s.shopId){
				return s;
			}
		}
		return null;
	}

	/// <summary>
	/// Gets the random shop.
	/// </summary>
	/// <returns>The random shop.</returns>
	public static Shop getRandomShop(){
		List<Shop> setShops = new List<Shop> ();
		foreach (Shop s in shopsList) {
			setShops.Add (s);
		}
		if (setShops.Count > 0) {
			// Random.Range with int arguments excludes the upper bound, so with 4 shops the index
			// is 0 to 3.
			return setShops[UnityEngine.Random.Range (0, setShops.Count)];
		}
		else{
			return null;
		}
	}

	/// <summary>
	/// Gets the shops with subcategories.
	/// </summary>
	/// <returns>The shops with subcategories.</returns>
	/// <param name="subcats">Subcats.</param>
	public static List<Shop> GetShopsWithSubcategories(List<ItemSubcategory> subcats){
		List<Shop> result = new List<Shop> ();

		foreach (Shop s in shopsList) {
			// hide "Helper" shops
			if(!s.iconName.Equals(string.Empty)){
				// A shop is added at most once, because the break stops at its first item whose
				// subcategory is in subcats.
				foreach (Item item in s.items) {
					if (subcats.Contains (ItemSubcategories.getSubcategory (item.subCategoryId))) {
						result.Add (s);
						break;
					}
				}
			}
		}

		return result;
	}
}

public class Shop {
	public int shopId;
	public string shopName;
	public List<int> itemIds;
	public List<Item> items;
	public string bgmFilename;
	public string iconName;
	public string hideSubcats;

	/// <summary>
	/// Sets items directly and leaves itemIds null.
	/// </summary>
	public Shop(int pShopId, string pShopName, List<Item> pItems, string pBgm, string pIcon, string pHideSubcats) {
		shopId = pShopId;
		shopName = pShopName;
		items = pItems;
		bgmFilename = pBgm;
		iconName = pIcon;
		hideSubcats = pHideSubcats;
	}

	/// <summary>
	/// Keeps the given ID list and builds items from it in the same order, with one Items.getItem
	/// call per ID, so duplicate IDs give duplicate entries.
	/// </summary>
	public Shop(int pShopId, string pShopName, List<int> pItemIds, string pBgm, string pIcon, string pHideSubcats) {
		shopId = pShopId;
		shopName = pShopName;
		itemIds = pItemIds;
		items = new List<Item> ();
		bgmFilename = pBgm;
		iconName = pIcon;
		hideSubcats = pHideSubcats;

		foreach (int itemId in pItemIds) {
			items.Add (Items.getItem (itemId));
		}
	}

	/// <summary>
	/// Sets only shopId; every other field keeps its default, so the lists and strings are null.
	/// </summary>
	public Shop(int pShopId) {
		shopId = pShopId;
	}
}
