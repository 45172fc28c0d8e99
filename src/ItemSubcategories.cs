/*
 * Defines the fixed subcategory table that items, categories and conflict rules refer to by id.
 * The static list is filled on first use of ItemSubcategories, and ItemCategory constructors
 * resolve against it. Both lookups scan it in order and return the first match or null.
 */
using System.Collections.Generic;

public class ItemSubcategories
{
	/// <summary>
	/// Values do not follow declaration order: TROUSERS is 26 and LEGGINGS 27, though they sit
	/// among lower ids. Item rows and conflict rules store these numbers, so changing one breaks
	/// those references.
	/// </summary>
	public enum Id
	{
		FRONTHAIR = 1,
		BACKHAIR = 2,
		SKINCOLOR = 3,
		EYEBROWS = 4,
		EYESHAPE = 5,
		EYEBALLS = 6,
		ROUGE = 7,
		LIPS = 8,
		
		TOP = 9,
		DRESS = 10,
		COAT = 11,
		ACCESSORIES = 12,
		SKIRT = 13,
		TROUSERS = 26,
		SHOES = 14,

		BRA = 15,
		PANTIES = 22,
		HAT = 23,
		GLASSES = 24,
		NECKLACE = 25,
		SOCKS = 16,
		LEGGINGS = 27,
		HANDBAGS = 17,
		
		HAIRCOLOR = 18,
		LIPSCOLOR = 19,
		EYESHAPECOLOR = 20,
		PHOTOSHOTBG = 21,
	}
	
	/// <summary>
	/// The second argument is the name that getSubcategory(string) and icon paths use, and it does
	/// not always match the enum: EYEBALLS is "EYEBALL", HANDBAGS is "HANDBAG", ACCESSORIES is
	/// "Accessories". The hide lists are built from enum values, so BRA gets "9,10,11,13" and
	/// PANTIES "9,10,11,13,27".
	/// </summary>
	public static List<ItemSubcategory> allSubcategories = new List<ItemSubcategory>()
	{
		new ItemSubcategory((int)Id.FRONTHAIR, "FRONTHAIR", "Front Hair", false, string.Empty),
		new ItemSubcategory((int)Id.BACKHAIR, "BACKHAIR", "Back Hair", false, string.Empty),
		new ItemSubcategory((int)Id.SKINCOLOR, "SKINCOLOR", "Skin Color", false, string.Empty),
		new ItemSubcategory((int)Id.EYEBROWS, "EYEBROWS", "Eye Brows", false, string.Empty),
		new ItemSubcategory((int)Id.EYESHAPE, "EYESHAPE", "Eye Shape", false, string.Empty),
		new ItemSubcategory((int)Id.EYEBALLS, "EYEBALL", "Eye Balls", false, string.Empty),
		new ItemSubcategory((int)Id.ROUGE, "ROUGE", "Rouge", false, string.Empty),
		new ItemSubcategory((int)Id.LIPS, "LIPS", "Lips", false, string.Empty),
		
		new ItemSubcategory((int)Id.TOP, "TOP", "Top", true, string.Empty),
		new ItemSubcategory((int)Id.DRESS, "DRESS", "One piece dress", true, string.Empty),
		new ItemSubcategory((int)Id.COAT, "COAT", "Coat", true, string.Empty),
		new ItemSubcategory((int)Id.ACCESSORIES, "Accessories", "Accessories", true, string.Empty),
		new ItemSubcategory((int)Id.SKIRT, "SKIRT", "Skirt/Pants", true, string.Empty),
		new ItemSubcategory((int)Id.TROUSERS, "TROUSERS", "Trousers", true, string.Empty),
		new ItemSubcategory((int)Id.SHOES, "SHOES", "Shoes", true, string.Empty),

		new ItemSubcategory((int)Id.BRA, "BRA", "Bra", true, ((int)Id.TOP) + "," + ((int)Id.DRESS) + "," + ((int)Id.COAT) + "," + ((int)Id.SKIRT)),
		new ItemSubcategory((int)Id.PANTIES, "PANTIES", "Panty", true, ((int)Id.TOP) + "," + ((int)Id.DRESS) + "," + ((int)Id.COAT) + "," + ((int)Id.SKIRT) + "," + ((int)Id.LEGGINGS)),
		new ItemSubcategory((int)Id.HAT, "HAT", "Hair accessory", true, string.Empty),
		new ItemSubcategory((int)Id.GLASSES, "GLASSES", "Glasses", true, string.Empty),
		new ItemSubcategory((int)Id.NECKLACE, "NECKLACE", "Necklace", true, string.Empty),
		new ItemSubcategory((int)Id.SOCKS, "SOCKS", "Socks", true, string.Empty),
		new ItemSubcategory((int)Id.LEGGINGS, "LEGGINGS", "Leggings", true, string.Empty),
		new ItemSubcategory((int)Id.HANDBAGS, "HANDBAG", "Handbag", true, string.Empty),
		
		new ItemSubcategory((int)Id.HAIRCOLOR, "HAIRCOLOR", "Hair Color", false, string.Empty),
		new ItemSubcategory((int)Id.LIPSCOLOR, "LIPSCOLOR", "Lips Color", false, string.Empty),
		new ItemSubcategory((int)Id.EYESHAPECOLOR, "EYESHAPECOLOR", "Eye Shape Color", false, string.Empty),
		new ItemSubcategory((int)Id.PHOTOSHOTBG, "PHOTOSHOTBG", "Photoshot Background", false, string.Empty),

	};
	
	public static ItemSubcategory getSubcategory(int id)
	{
		foreach(ItemSubcategory isc in ItemSubcategories.allSubcategories)
		{
			if (isc.subcategoryid == id)
				return isc;
		}
		return null;
	}

	/// <summary>
	/// Compares in lower case, so "handbag" and "HANDBAG" both match while "HANDBAGS" does not; a
	/// null name throws on ToLowerInvariant.
	/// </summary>
	public static ItemSubcategory getSubcategory(string name)
	{
		foreach(ItemSubcategory isc in ItemSubcategories.allSubcategories)
		{
			if (isc.subcategoryName.ToLowerInvariant().Equals(name.ToLowerInvariant()))
				return isc;
		}
		return null;
	}
}
