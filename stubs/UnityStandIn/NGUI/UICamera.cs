// Stand-in for NGUI's UICamera: keeps the mask of layers that receive UI events; there is no input.
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public LayerMask eventReceiverMask;
}
