using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIScrollBar : MonoBehaviour
{
    public float scrollValue { get; set; }
}
