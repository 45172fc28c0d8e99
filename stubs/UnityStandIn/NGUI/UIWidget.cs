// Stand-in for NGUI's UIWidget: the base of the widgets; keeps colour, alpha and material; nothing is rendered.
using UnityEngine;

public abstract class UIWidget : MonoBehaviour
{
    Color mColor = Color.white;

    public Color color { get { return mColor; } set { mColor = value; } }

    public float alpha
    {
        get { return mColor.a; }
        set { mColor.a = value; }
    }

    public virtual Material material { get; set; }

    // Nothing is drawn, so there is no pixel size to match.
    public virtual void MakePixelPerfect() { }
}
