/*
 * Same eased scale tween as ScaleTweener, but its target is the starting scale times factorX,
 * factorY and factorZ, and it starts playing by itself. Start runs resetStartPosition as a
 * coroutine. The coroutine waits 0.05 seconds, reads the scale and sets commanded, so Update does
 * nothing until then. In PASSIVE mode this automatic start plays one run up to 1 and stops.
 */
using System.Collections;
using UnityEngine;

public class ScaleTweenerFactor : MonoBehaviour
{
	public enum TWEENMODE
	{
		PASSIVE,
		LOOP,
		BACK_AND_FORTH,
		CONSTANT
	}

	public enum CURVETYPE
	{
		STRAIGHT,
		ASCEND,
		DESCEND
	}

	private float proportion;

	private float sineProportion;

	private bool commanded;

	private float fromXValue;

	private float toXValue;

	private float fromYValue;

	private float toYValue;

	private float fromZValue;

	private float toZValue;

	public float factorX;

	public float factorY;

	public float factorZ;

	public TWEENMODE mode;

	private Transform mTrans;

	public int id = 1;

	private bool isForward = true;

	public float speed = 1f;

	public CURVETYPE curveType = CURVETYPE.DESCEND;

	private Vector3 t = Vector3.zero;

	private Vector3 fromVector = Vector3.zero;

	private Vector3 toVector = Vector3.zero;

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
		StartCoroutine(resetStartPosition());
	}

	/// <summary>
	/// Must run through StartCoroutine; calling it directly only creates the iterator and runs none
	/// of its body.
	/// </summary>
	public IEnumerator resetStartPosition()
	{
		proportion = 0f;
		yield return new WaitForSeconds(0.05f);
		// The scale is read after the delay, so any change made to it in the first 0.05 seconds
		// becomes the starting scale.
		t = cachedTransform.localScale;
		commanded = true;
		Log.Debug("from values: = " + t.x + "," + t.y + "," + t.z);
		Log.Debug("t0 values: = " + t.x * factorX + "," + t.y * factorY + "," + t.z * factorZ);
		fromVector = new Vector3(t.x, t.y, t.z);
		// Example: a starting scale of (2, 2, 1) with factors (1.5, 1.5, 1) tweens to (3, 3, 1).
		toVector = new Vector3(t.x * factorX, t.y * factorY, t.z * factorZ);
	}

	private void Update()
	{
		if (commanded)
		{
			proportion = Mathf.Clamp(proportion, 0f, 1f);
			Move();
		}
	}

	public float getProportion()
	{
		return proportion;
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
		proportion += (isForward ? 1 : -1) * speed * (1f / 30f);
		sineProportion = proportion;
		if (curveType == CURVETYPE.DESCEND)
		{
			sineProportion = 1f - (proportion - 1f) * (proportion - 1f);
		}
		if (curveType == CURVETYPE.ASCEND)
		{
			sineProportion = proportion * proportion;
		}
		cachedTransform.localScale = Vector3.Lerp(fromVector, toVector, sineProportion);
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
		else if (mode.Equals(TWEENMODE.PASSIVE) && (proportion <= 0f || proportion >= 1f))
		{
			// Forward or Backward sets commanded again and plays one more run in the chosen
			// direction.
			commanded = false;
		}
	}
}
