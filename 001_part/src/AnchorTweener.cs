using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AnchorTweener : MonoBehaviour
{
	public void Backward() { throw new System.NotImplementedException(); }
	public void Forward() { throw new System.NotImplementedException(); }
}
