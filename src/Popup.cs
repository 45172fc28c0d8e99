using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of every popup that PopupManager queues. Index 0 of PopupManager.popupQueue is the top
/// popup; hiding one takes it out of the queue and destroys it (one with an AnchorTweener once it
/// has slid out).
/// </summary>
public class Popup : MonoBehaviour
{
	// A layer index: PopupManager masks input to this layer with (LayerMask)1024.
	public static int popupEventMask = 10;

	public virtual void Hide()
	{
		// The popup that is then on top is shown.
		if (Remove() == 0 && PopupManager.PopupCount() > 0)
			PopupManager.ShowLatestPopup();
	}

	public virtual void OnBackPressed()
	{
		Hide();
	}

	public virtual void Show()
	{
		// settings parks a popup at (-1000, -1000); shown, it sits in place at its depth.
		transform.localPosition = new Vector3(0f, 0f, transform.localPosition.z);
	}

	public virtual void SilentHide()
	{
		Remove();
	}

	public virtual void Start()
	{
	}

	int Remove()
	{
		int i = PopupManager.popupQueue.IndexOf(this);
		if (i >= 0)
			PopupManager.RemovePopup(i);
		AnchorTweener slide = GetComponent<AnchorTweener>();
		if (slide != null) slide.destroyWhenOut = true;
		else Destroy(gameObject);
		return i;
	}
}
