using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public bool repositionNow;
    public void Reposition() { throw new System.NotImplementedException(); }
}
