using System.Collections.Generic;

public class Characters
{
	/// <summary>
	/// The subcategory list order sets the order items are put on, so later entries go on over
	/// earlier ones; reordering changes layering.
	/// </summary>
	public static Character FEMALE = new Character(
		CharacterType.FEMALE,
		new List<ItemSubcategory>{//in correct order to put on
			ItemSubcategories.getSubcategory(1), //body
			ItemSubcategories.getSubcategory(2), //butt
			ItemSubcategories.getSubcategory(15), //eyebrows
			ItemSubcategories.getSubcategory(22), //faceFeatures
			ItemSubcategories.getSubcategory(3), //feet
			ItemSubcategories.getSubcategory(4), //hair
			ItemSubcategories.getSubcategory(5), //hat
			ItemSubcategories.getSubcategory(6), //lShoulder
			ItemSubcategories.getSubcategory(7), //lWrist
			ItemSubcategories.getSubcategory(8), //pants
			ItemSubcategories.getSubcategory(9), //rShoulder
			ItemSubcategories.getSubcategory(10), //rWrist
			ItemSubcategories.getSubcategory(13), //teeth
			ItemSubcategories.getSubcategory(14), //top
			ItemSubcategories.getSubcategory(16), //excludeWear
			ItemSubcategories.getSubcategory(17), //excludeTops
			ItemSubcategories.getSubcategory(23), //necklace
			ItemSubcategories.getSubcategory(25), //shirtBut
			ItemSubcategories.getSubcategory(27),  //limitFlags
		},
		"pose01"
	);
}
