// Stand-in for NGUI 2's UIDraggablePanel: keeps its settings and drag-finished delegate; there is no input to drag it.
using UnityEngine;

public class UIDraggablePanel : MonoBehaviour
{
    public delegate void OnDragFinished();

    public OnDragFinished onDragFinished;
    public bool repositionClipping;
}
