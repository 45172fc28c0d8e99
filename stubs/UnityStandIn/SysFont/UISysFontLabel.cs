// Stand-in for SysFont's UISysFontLabel (a label drawn with the system's fonts): keeps its text; nothing is rendered.
using UnityEngine;

public class UISysFontLabel : MonoBehaviour
{
    public string Text { get; set; }
}
