/*
 * Popup that only stores the shop passed to setShop.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DealPopup : Popup
{
	public Shop shop;

	public void setShop(Shop s)
	{
		shop = s;
	}
}
