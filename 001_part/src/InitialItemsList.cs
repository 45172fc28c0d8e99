using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class InitialItemsList
{
	public static List<Item> initialItemsList;
}
