using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShopMorePopup : Popup
{
	public void SetShops(List<Shop> s) { throw new System.NotImplementedException(); }
}
