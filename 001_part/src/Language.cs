using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class Language
{
	public static string Get(string key) { throw new System.NotImplementedException(); }
}
