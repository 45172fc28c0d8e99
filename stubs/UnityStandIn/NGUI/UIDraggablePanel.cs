using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIDraggablePanel : MonoBehaviour
{
    public OnDragFinished onDragFinished;
    public bool repositionClipping;
    public delegate void OnDragFinished();
}
