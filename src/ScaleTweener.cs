/*
 * Scales this object from its scale at Start to (toXValue, toYValue, toZValue). The proportion
 * steps by speed/30 per frame and is eased by curveType. LOOP, CONSTANT and BACK_AND_FORTH work as
 * in RotationTweener. A PASSIVE tween switches itself off at either end, so each Forward or
 * Backward call plays one run.
 */
using UnityEngine;

public class ScaleTweener : MonoBehaviour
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

	private bool commanded;

	private float fromXValue;

	public float toXValue;

	private float fromYValue;

	public float toYValue;

	private float fromZValue;

	public float toZValue;

	private float sineProportion;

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
		resetStartPosition();
	}

	/// <summary>
	/// Captures the start and target scales; call it again after changing the scale or the to
	/// values.
	/// </summary>
	public void resetStartPosition()
	{
		proportion = 0f;
		fromVector = cachedTransform.localScale;
		toVector = new Vector3(toXValue, toYValue, toZValue);
		t = cachedTransform.localScale;
	}

	private void Update()
	{
		if (mode.Equals(TWEENMODE.PASSIVE) && !commanded)
		{
			return;
		}
		proportion = Mathf.Clamp(proportion, 0f, 1f);
		Move();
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
			// DESCEND eases out: proportion 0.5 gives 1 - 0.25 = 0.75, so most of the change comes
			// early. ASCEND eases in (0.5 gives 0.25), and STRAIGHT uses the proportion as is.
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
			// Update then returns early until the next Forward or Backward call.
			commanded = false;
		}
	}
}
