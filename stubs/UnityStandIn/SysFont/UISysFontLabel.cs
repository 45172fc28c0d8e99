using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UISysFontLabel : MonoBehaviour
{
    public string Text { get; set; }
}
