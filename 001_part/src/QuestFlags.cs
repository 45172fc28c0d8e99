using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class QuestFlags
{
	public static QuestFlag GetFlag(int id) { throw new System.NotImplementedException(); }
	public static void SetFlag(int id, bool value) { throw new System.NotImplementedException(); }
	public static void SetFlag(int id, int value) { throw new System.NotImplementedException(); }
}
