// Stand-in for NGUI's UIAnchor: keeps its camera; the screen is not laid out.
using UnityEngine;

public class UIAnchor : MonoBehaviour
{
    public Camera uiCamera;
}
