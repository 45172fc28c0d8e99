/*
 * A photo-background entry: when NGUI's OnClick arrives it raises photoBGItemClickHandler with
 * this GameObject, and does nothing when no listener is attached.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PhotoBGItem : MonoBehaviour
{
	public Item item;
	public UISprite spriteTick;
	public event OnPhotoBGItemClicked photoBGItemClickHandler;
	public delegate void OnPhotoBGItemClicked(GameObject photoBGItemObj);

	// NGUI sends OnClick when the item is tapped.
	void OnClick()
	{
		if (photoBGItemClickHandler != null)
			photoBGItemClickHandler(gameObject);
	}
}
