using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class Posters
{
	public static List<Poster> postersList;
	public static void Save() { throw new System.NotImplementedException(); }
}
