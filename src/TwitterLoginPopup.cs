/*
 * A popup that adds two public Action fields, failed and success, to Popup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TwitterLoginPopup : Popup
{
	public Action failed;
	public Action success;
}
