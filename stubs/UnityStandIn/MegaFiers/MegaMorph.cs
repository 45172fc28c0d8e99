using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MegaMorph : MonoBehaviour
{
    public MegaMorphChan GetChannel(string name) { throw new System.NotImplementedException(); }
}
