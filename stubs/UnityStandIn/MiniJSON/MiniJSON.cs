using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MiniJSON
{
    public static object JsonDecode(string json) { throw new System.NotImplementedException(); }
}
