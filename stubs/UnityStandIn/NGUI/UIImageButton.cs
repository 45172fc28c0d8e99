// Stand-in for NGUI's UIImageButton: keeps the sprite names of its states; there is no input.
using UnityEngine;

public class UIImageButton : MonoBehaviour
{
    public string normalSprite;
    public string hoverSprite;
    public string pressedSprite;
}
