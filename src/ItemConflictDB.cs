/*
 * Holds one stored conflict rule; conflictType decides whether each id is read as an item id or a
 * subcategory id.
 */
using UnityEngine;

public class ItemConflictDB 
{
	public int attacker;
	public int defenser;
	public ItemConflicts.ConflictType conflictType;
	public ItemConflicts.ConflictAction action;

	public ItemConflictDB(int pAttacker, int pDefenser, ItemConflicts.ConflictType pType, ItemConflicts.ConflictAction pAction)
	{
		attacker = pAttacker;
		defenser = pDefenser;
		conflictType = pType;
		action = pAction;
	}
}
