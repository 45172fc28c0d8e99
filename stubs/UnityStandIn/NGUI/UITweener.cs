using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public string callWhenFinished;
    public float delay;
    public float duration;
    public GameObject eventReceiver;
}
