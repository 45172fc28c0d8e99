/*
 * Holds one expanded conflict between two item ids and the action ItemConflicts applies to it.
 */
using UnityEngine;

public class ItemConflict 
{
	public int attacker;
	public int defenser;
	public ItemConflicts.ConflictAction action;
	
	public ItemConflict(int pAttacker, int pDefenser, ItemConflicts.ConflictAction pAction)
	{
		attacker = pAttacker;
		defenser = pDefenser;
		action = pAction;
	}


}
