/*
 * Popup holding a boyfriend and a texture; clicking its option hides it first, then runs the
 * caller's action if one is set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BoyfriendOptionsPopup : Popup
{
	public Texture2D texture;
	public Boyfriend boyfriend;
	public Action boyfriendOptionClicked;

	public void SetTexture(Texture2D t)
	{
		texture = t;
	}

	public void setBoyfriend(Boyfriend b)
	{
		boyfriend = b;
	}

	public void OnBoyfriendOptionClicked()
	{
		Hide();
		if (boyfriendOptionClicked != null) boyfriendOptionClicked();
	}
}
