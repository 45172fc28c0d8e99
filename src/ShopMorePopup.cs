/*
 * A popup that keeps the list of shops given to SetShops.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShopMorePopup : Popup
{
	public List<Shop> shops;

	public void SetShops(List<Shop> s)
	{
		shops = s;
	}
}
