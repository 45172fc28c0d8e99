/*
 * Builds the seed catalogue in one pass: Build feeds each clothing subcategory's ids to Clothes,
 * then adds facial items through Facial and two photo backgrounds inline, and initialItemsList
 * keeps the result. Clothes derives every clothing stat from the id alone and turns ids in noneIds
 * into "none" items. Facial and background items cost nothing. Both helpers look up names through
 * ItemSubcategories.getSubcategory, so that lookup must work when this class first initialises.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The item catalogue that seeds the Items table on the first run: every item id the shops, rewards,
/// conflicts and default outfit name, the facial items and the photo backgrounds.
/// </summary>
public static class InitialItemsList
{
	// Ids of the "none" item of a subcategory (meta "Null").
	static readonly int[] noneIds = { 107, 108, 186, 188, 339, 374, 414 };

	/// <summary>
	/// A static initialiser, so Build runs once, when the class is first touched, and every reader
	/// shares this one list.
	/// </summary>
	public static List<Item> initialItemsList = Build();

	static List<Item> Build()
	{
		List<Item> list = new List<Item>();
		Clothes(list, ItemSubcategories.Id.TOP, 3, 94, 107, 180, 192, 196, 216, 237, 255, 273, 292, 311, 332, 352, 385, 403, 422, 444, 462, 482);
		Clothes(list, ItemSubcategories.Id.DRESS, 20, 95, 186, 197, 217, 238, 256, 274, 293, 312, 333, 356, 386, 404, 423, 445, 465, 483);
		Clothes(list, ItemSubcategories.Id.SKIRT, 22, 96, 108, 190, 198, 218, 239, 257, 275, 278, 294, 314, 334, 357, 387, 405, 425, 446, 467);
		Clothes(list, ItemSubcategories.Id.SHOES, 23, 97, 105, 199, 220, 240, 258, 276, 295, 315, 319, 335, 359, 388, 406, 426, 447, 468);
		Clothes(list, ItemSubcategories.Id.COAT, 81, 98, 188, 200, 221, 241, 259, 277, 296, 316, 337, 360, 389, 407, 428, 448, 469);
		Clothes(list, ItemSubcategories.Id.TROUSERS, 82, 99, 202, 222, 242, 260, 279, 297, 317, 338, 361, 390, 408, 429, 449, 470);
		Clothes(list, ItemSubcategories.Id.HAT, 83, 100, 203, 223, 243, 261, 280, 299, 318, 339, 340, 364, 391, 409, 430, 434, 435, 450, 463, 464, 466, 471);
		Clothes(list, ItemSubcategories.Id.NECKLACE, 84, 101, 204, 224, 245, 262, 281, 301, 321, 341, 369, 381, 392, 410, 431, 451, 472);
		Clothes(list, ItemSubcategories.Id.HANDBAGS, 85, 102, 205, 225, 246, 263, 282, 302, 322, 342, 375, 394, 411, 414, 432, 452, 473);
		Clothes(list, ItemSubcategories.Id.GLASSES, 86, 103, 206, 226, 247, 264, 283, 303, 323, 343, 374, 376, 395, 412, 436, 453, 474);
		Clothes(list, ItemSubcategories.Id.SOCKS, 87, 104, 207, 227, 248, 265, 284, 304, 324, 344, 377, 396, 413, 437, 454, 475);
		Clothes(list, ItemSubcategories.Id.LEGGINGS, 88, 106, 208, 228, 249, 266, 285, 305, 325, 345, 378, 397, 415, 438, 455, 476);
		Clothes(list, ItemSubcategories.Id.ACCESSORIES, 89, 183, 210, 229, 250, 267, 286, 306, 326, 346, 379, 398, 416, 439, 457, 477);
		Clothes(list, ItemSubcategories.Id.FRONTHAIR, 28, 56, 58, 59, 90, 191, 211, 232, 251, 269, 287, 307, 328, 347, 380, 399, 418, 440, 458, 478);
		Clothes(list, ItemSubcategories.Id.BACKHAIR, 12, 13, 91, 193, 212, 233, 252, 270, 289, 308, 329, 348, 382, 400, 419, 441, 459, 479);
		Clothes(list, ItemSubcategories.Id.BRA, 92, 194, 201, 213, 234, 253, 271, 290, 309, 330, 349, 383, 401, 420, 442, 460, 480);
		Clothes(list, ItemSubcategories.Id.PANTIES, 93, 195, 214, 215, 235, 254, 272, 291, 310, 331, 350, 384, 402, 421, 443, 461, 481);

		// Facial items: colours are "R_G_B_A" (0-255), shapes are '_'-separated morph weights.
		Facial(list, 1, ItemSubcategories.Id.HAIRCOLOR, "60_40_20_255", "", "");
		// 1, 6, 9, 14, 16, 19, 24, 26 and 29 are the facial ids in Globals.DEFAULT_wearingItems,
		// so a new player starts wearing them.
		Facial(list, 2, ItemSubcategories.Id.HAIRCOLOR, "20_20_20_255", "", "");
		Facial(list, 4, ItemSubcategories.Id.HAIRCOLOR, "200_160_90_255", "", "");
		Facial(list, 5, ItemSubcategories.Id.HAIRCOLOR, "150_50_40_255", "", "");
		Facial(list, 6, ItemSubcategories.Id.EYEBALLS, "eyeball_1", "", "");
		Facial(list, 7, ItemSubcategories.Id.EYEBALLS, "eyeball_2", "", "");
		Facial(list, 9, ItemSubcategories.Id.SKINCOLOR, "255_230_210_255", "skin_1", "");
		Facial(list, 10, ItemSubcategories.Id.SKINCOLOR, "220_180_150_255", "skin_2", "");
		Facial(list, 14, ItemSubcategories.Id.LIPS, "0_0_0_0", "", "");
		Facial(list, 15, ItemSubcategories.Id.LIPS, "0.3_0.1_0_0.2", "", "");
		Facial(list, 16, ItemSubcategories.Id.LIPSCOLOR, "200_90_90_255", "", "");
		Facial(list, 17, ItemSubcategories.Id.LIPSCOLOR, "230_60_100_255", "", "");
		Facial(list, 19, ItemSubcategories.Id.EYEBROWS, "0_0_0_0_0_0_0", "", "");
		Facial(list, 21, ItemSubcategories.Id.EYEBROWS, "0.2_0.1_0_0.3_0_0.1_0", "", "");
		// Only skin colours and eye shapes fill texMeta, and only eye shapes fill colorMeta; eye
		// shapes carry eight weights and eyebrows seven.
		Facial(list, 24, ItemSubcategories.Id.EYESHAPE, "0_0_0_0_0_0_0_0", "eyeshadow_1", "eyelash_1");
		Facial(list, 25, ItemSubcategories.Id.EYESHAPE, "0.2_0_0.1_0_0.3_0_0_0.1", "eyeshadow_2", "eyelash_2");
		Facial(list, 26, ItemSubcategories.Id.EYESHAPECOLOR, "120_80_160_255", "", "");
		Facial(list, 27, ItemSubcategories.Id.EYESHAPECOLOR, "90_140_200_255", "", "");
		Facial(list, 29, ItemSubcategories.Id.ROUGE, "0_0_0_0", "", "");
		Facial(list, 30, ItemSubcategories.Id.ROUGE, "255_120_120_255", "", "");

		// Photo backgrounds: texMeta as PhotoshotScrollListManager reads it, transforms as
		// "px,py,pz,rx,ry,rz,sx,sy,sz".
		for (int n = 1; n <= 2; n++)
		{
			// The one-person and two-person layouts are both written whatever n is; only
			// numOfPerson and the file name change with n.
			string texMeta = "{\"fileName\":\"photobg_" + n + "\",\"numOfPerson\":" + n
				+ ",\"onePerson\":{\"BKCamera\":\"0,1,-10,0,0,0,1,1,1\",\"transform\":\"0,0,0,0,180,0,1,1,1\"}"
				+ ",\"twoPerson\":{\"BKCamera\":\"0,1,-12,0,0,0,1,1,1\",\"0\":{\"transform\":\"-0.5,0,0,0,180,0,1,1,1\"},\"1\":{\"transform\":\"0.5,0,0,0,180,0,1,1,1\"}}}";
			// 30 + n gives ids 31 and 32, just past the rouge item 30 and clear of every clothes
			// id.
			list.Add(new Item(30 + n, "Background " + n, true, (int)ItemSubcategories.Id.PHOTOSHOTBG, 0, 0, 0, 0, 0, 0, 0, -1, 0, "photobg_" + n, texMeta, ""));
		}
		return list;
	}

	/// <summary>
	/// Adds one visible item per id under subcat. subcategoryName must have at least one character,
	/// or Substring(0, 1) throws.
	/// </summary>
	static void Clothes(List<Item> list, ItemSubcategories.Id subcat, params int[] ids)
	{
		string name = ItemSubcategories.getSubcategory((int)subcat).subcategoryName;
		foreach (int id in ids)
		{
			// Ids in noneIds become free "No <subcategory>" items with meta Null and no stats,
			// such as 107 under TOP.
			if (Array.IndexOf(noneIds, id) >= 0)
			{
				list.Add(new Item(id, "No " + name.ToLowerInvariant(), true, (int)subcat, 0, 0, 0, 0, 0, 0, 0, -1, 0, "Null", "", ""));
				continue;
			}
			// Every ninth id costs gems instead of coins: 180 gives price 0, 3 + 180 % 5 = 3 gems,
			// level 180 % 4 = 0, sexy 0 and lively 36 % 5 = 1.
			bool forGems = id % 9 == 0;
			// For 94 under TOP: price 100 + 4 * 50 = 300, no gems, level 94 % 4 = 2, sexy 94 % 5 =
			// 4, lively 18 % 5 = 3. The name keeps the first letter and lower-cases the rest, then
			// adds " 94"; meta is the lower-case name plus "_94".
			list.Add(new Item(id, name.Substring(0, 1) + name.Substring(1).ToLowerInvariant() + " " + id, true, (int)subcat, 0,
				forGems ? 0 : 100 + id % 10 * 50, forGems ? 3 + id % 5 : 0, id % 4, 0, id % 5, id / 5 % 5, -1, 0,
				name.ToLowerInvariant() + "_" + id, "", ""));
		}
	}

	static void Facial(List<Item> list, int id, ItemSubcategories.Id subcat, string meta, string texMeta, string colorMeta)
	{
		// Facial items take their name from subcategoryDescription rather than subcategoryName,
		// and have price, gems and level 0.
		string name = ItemSubcategories.getSubcategory((int)subcat).subcategoryDescription;
		list.Add(new Item(id, name + " " + id, true, (int)subcat, 0, 0, 0, 0, 0, 0, 0, -1, 0, meta, texMeta, colorMeta));
	}
}
