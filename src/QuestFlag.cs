/*
 * One flag's stored values: an int, and text that starts as "False".
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class QuestFlag
{
	public int intValue;
	public string strValue = "False";
}
