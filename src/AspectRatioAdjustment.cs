/*
 * Component that holds one manual width value and has no behaviour.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AspectRatioAdjustment : MonoBehaviour
{
	public float manualWidth;
}
