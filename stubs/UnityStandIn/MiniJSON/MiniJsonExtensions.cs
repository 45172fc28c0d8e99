using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class MiniJsonExtensions
{
    public static string toJson(this Hashtable obj) { throw new System.NotImplementedException(); }
}
