using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class UIWidget : MonoBehaviour
{
    public float alpha { get; set; }
    public Color color { get; set; }
    public virtual Material material { get; set; }
    public virtual void MakePixelPerfect() { throw new System.NotImplementedException(); }
}
