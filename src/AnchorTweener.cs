using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Slides its object by yDisplacement from the place it has at the first Forward or Backward,
/// easing out and stepping at 30 frames per second as PositionTweener does. A popup's tweener
/// slides it in from below its place on Forward and back out on Backward; one with
/// forwardSlidesOut set (a scene's panel) slides out on Forward and back in on Backward.
/// </summary>
public class AnchorTweener : MonoBehaviour
{
	public float yDisplacement = -800f;
	public float speed = 3f;
	public bool forwardSlidesOut;
	// Set by Popup when its popup is hidden: the object is destroyed once it has slid out.
	public bool destroyWhenOut;
	private float proportion;
	private bool isForward;
	private bool commanded;
	private bool placed;
	private Vector3 inPlace;

	public void Backward()
	{
		Command(false);
	}

	public void Forward()
	{
		Command(true);
	}

	void Command(bool forward)
	{
		if (!placed)
			inPlace = transform.localPosition;
		placed = true;
		commanded = true;
		isForward = forward;
	}

	void Update()
	{
		if (!commanded) return;
		proportion = Mathf.Clamp(proportion + (isForward ? 1 : -1) * speed * (1f / 30f), 0f, 1f);
		float eased = 1 - (proportion - 1) * (proportion - 1);
		transform.localPosition = inPlace + new Vector3(0f, yDisplacement * (forwardSlidesOut ? eased : 1 - eased), 0f);
		if (proportion <= 0 || proportion >= 1) commanded = false;
		if (!commanded && destroyWhenOut && isForward == forwardSlidesOut) Destroy(gameObject);
	}
}
