using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIImageButton : MonoBehaviour
{
    public string hoverSprite;
    public string normalSprite;
    public string pressedSprite;
}
