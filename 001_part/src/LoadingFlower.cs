using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LoadingFlower : MonoBehaviour
{
	public string description;
	public void Hide() { throw new System.NotImplementedException(); }
	public void Show() { throw new System.NotImplementedException(); }
}
