using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BoyfriendOptionsPopup : Popup
{
	public Action boyfriendOptionClicked;
	public void SetTexture(Texture2D t) { throw new System.NotImplementedException(); }
	public void setBoyfriend(Boyfriend b) { throw new System.NotImplementedException(); }
}
