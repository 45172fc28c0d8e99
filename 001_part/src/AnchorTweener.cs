using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Slides its popup in from yDisplacement below its place on Forward and back out on Backward,
/// easing out and stepping at 30 frames per second as PositionTweener does.
/// </summary>
public class AnchorTweener : MonoBehaviour
{
	public float yDisplacement = -800f;
	public float speed = 3f;
	private float proportion;
	private bool isForward;
	private bool commanded;
	private Vector3 inPlace;

	public void Backward()
	{
		commanded = true;
		isForward = false;
	}

	public void Forward()
	{
		// The place is taken when the slide starts from out of view.
		if (proportion <= 0)
			inPlace = transform.localPosition;
		commanded = true;
		isForward = true;
	}

	void Update()
	{
		if (!commanded) return;
		proportion = Mathf.Clamp(proportion + (isForward ? 1 : -1) * speed * (1f / 30f), 0f, 1f);
		float eased = 1 - (proportion - 1) * (proportion - 1);
		transform.localPosition = inPlace + new Vector3(0f, yDisplacement * (1 - eased), 0f);
		if (proportion <= 0 || proportion >= 1) commanded = false;
	}
}
