using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Character
{
	private List<ItemSubcategory> parts;

	public Character(CharacterType pType, List<ItemSubcategory> pParts, string pDefaultAnimation)
	{
		parts = pParts;
	}

	/// <summary>
	/// The parts in the order given, which is the order they are put on.
	/// </summary>
	public List<ItemSubcategory> getCharacterParts()
	{
		return parts;
	}
}
