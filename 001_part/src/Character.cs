using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Character
{
	public Character(CharacterType pType, List<ItemSubcategory> pParts, string pDefaultAnimation) { }
	public List<ItemSubcategory> getCharacterParts() { throw new System.NotImplementedException(); }
}
