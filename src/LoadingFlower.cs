using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The full-screen spinner with its description line.
/// </summary>
public class LoadingFlower : MonoBehaviour
{
	public string description;
	public UILabel descriptionLabel;

	public void Hide()
	{
		gameObject.SetActive(false);
	}

	public void Show()
	{
		descriptionLabel.text = description;
		gameObject.SetActive(true);
	}
}
