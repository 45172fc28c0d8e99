/*
 * Turns this object's local Euler angles from their values at Start toward xAngle, yAngle and
 * zAngle. A 0 to 1 proportion steps by speed/30 each frame. PASSIVE mode waits for Forward or
 * Backward, then keeps running. LOOP and CONSTANT restart from the start angles on reaching 1, and
 * BACK_AND_FORTH reverses at either end.
 */
using UnityEngine;

public class RotationTweener : MonoBehaviour
{
	public enum TWEENMODE
	{
		PASSIVE,
		LOOP,
		BACK_AND_FORTH,
		CONSTANT
	}

	private float proportion;

	private bool commanded;

	private float fromXValue;

	public float xAngle;

	private float fromYValue;

	public float yAngle;

	private float fromZValue;

	public float zAngle;

	public TWEENMODE mode;

	private Transform mTrans;

	public int id = 1;

	private bool isForward = true;

	public float speed = 1f;

	public Transform cachedTransform
	{
		get
		{
			if (mTrans == null)
			{
				mTrans = transform;
			}
			return mTrans;
		}
	}

	private void Start()
	{
		resetStartPosition();
	}

	/// <summary>
	/// Takes the current angles as the new start; call it after turning the object so the next
	/// tween begins from there.
	/// </summary>
	public void resetStartPosition()
	{
		proportion = 0f;
		fromXValue = cachedTransform.localEulerAngles.x;
		fromYValue = cachedTransform.localEulerAngles.y;
		fromZValue = cachedTransform.localEulerAngles.z;
	}

	private void Update()
	{
		if (mode.Equals(TWEENMODE.PASSIVE) && !commanded)
		{
			return;
		}
		// Move's step can push proportion past 0 or 1, so this clamp brings it back before the
		// next step.
		proportion = Mathf.Max(0f, Mathf.Min(proportion, 1f));
		Move();
	}

	public void setProportion(float v)
	{
		proportion = v;
	}

	public void Forward()
	{
		commanded = true;
		isForward = true;
	}

	public void Backward()
	{
		commanded = true;
		isForward = false;
	}

	private void Move()
	{
		// The step is per frame, not per second: at speed 1 a full tween from 0 to 1 takes 30
		// frames.
		proportion += (isForward ? 1 : -1) * speed * (1f / 30f);
		cachedTransform.localEulerAngles = new Vector3(Mathf.Lerp(fromXValue, xAngle, proportion), Mathf.Lerp(fromYValue, yAngle, proportion), Mathf.Lerp(fromZValue, zAngle, proportion));
		if (mode.Equals(TWEENMODE.LOOP) || mode.Equals(TWEENMODE.CONSTANT))
		{
			if (proportion >= 1f)
			{
				proportion = 0f;
			}
		}
		else if (mode.Equals(TWEENMODE.BACK_AND_FORTH))
		{
			if (proportion <= 0f || proportion >= 1f)
			{
				isForward = !isForward;
			}
		}
	}
}
