using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpringPanel : MonoBehaviour
{
    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength) { throw new System.NotImplementedException(); }
}
