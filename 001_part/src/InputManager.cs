using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InputManager : MonoBehaviour
{
	public void OnQuitGamePopupCrossClicked() { throw new System.NotImplementedException(); }
}
