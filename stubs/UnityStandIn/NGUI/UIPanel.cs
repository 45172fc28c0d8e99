// Stand-in for NGUI's UIPanel: the container of widgets; nothing is drawn.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
}
