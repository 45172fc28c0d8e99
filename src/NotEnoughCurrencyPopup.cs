/*
 * A popup holding a currency name and an amount, both given through Set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NotEnoughCurrencyPopup : Popup
{
	public string currency;
	public int amount;

	public void Set(string pCurrency, int pAmount)
	{
		currency = pCurrency;
		amount = pAmount;
	}
}
