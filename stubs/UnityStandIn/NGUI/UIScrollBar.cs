// Stand-in for NGUI 2's UIScrollBar: keeps the scroll value; there is no input to drag it.
using UnityEngine;

public class UIScrollBar : MonoBehaviour
{
    public float scrollValue { get; set; }
}
