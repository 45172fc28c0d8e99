using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MegaMorphChan
{
    public void SetTarget(float target, float spd) { throw new System.NotImplementedException(); }
}
