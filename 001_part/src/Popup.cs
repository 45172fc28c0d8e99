using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Popup : MonoBehaviour
{
	public static int popupEventMask;
	public virtual void Hide() { throw new System.NotImplementedException(); }
	public virtual void OnBackPressed() { throw new System.NotImplementedException(); }
	public virtual void Show() { throw new System.NotImplementedException(); }
	public virtual void SilentHide() { throw new System.NotImplementedException(); }
	public virtual void Start() { throw new System.NotImplementedException(); }
}
