using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DealPopup : Popup
{
	public void setShop(Shop s) { throw new System.NotImplementedException(); }
}
