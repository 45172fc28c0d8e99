using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class JobScrollListItem : MonoBehaviour
{
	public void OnFinishByGemClicked() { throw new System.NotImplementedException(); }
}
