using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BoyfriendMinimapItem : MonoBehaviour
{
	public void BoyfriendOptionClicked() { throw new System.NotImplementedException(); }
}
