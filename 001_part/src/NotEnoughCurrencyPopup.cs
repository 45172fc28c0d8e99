using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NotEnoughCurrencyPopup : Popup
{
	public void Set(string pCurrency, int pAmount) { throw new System.NotImplementedException(); }
}
