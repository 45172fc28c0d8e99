/*
 * Moves the transform from its local position at Start toward that position plus the displacement
 * fields. The movement follows a proportion from 0 to 1, eased by curveType. LOOP restarts at 0
 * after reaching 1, and BACK_AND_FORTH reverses direction at either end. PASSIVE moves only after
 * Forward or Backward is called, and stops when it reaches an end.
 */
using UnityEngine;

public class PositionTweener : MonoBehaviour
{
	public enum CURVETYPE
	{
		STRAIGHT,
		ASCEND,
		DESCEND
	}
	
	public enum TWEENMODE
	{
		PASSIVE,
		LOOP,
		BACK_AND_FORTH
	}
	
	public int id = 1;
	private bool isForward = true;
	
	public float speed = 1.0f;
	public float proportion;
	private float sineProportion;
	private bool commanded;
	
	private Vector3 fromVector = Vector3.zero;
	private float fromXValue;
	public float xDisplacement;
	
	private Vector3 toVector = Vector3.zero;
	private float fromYValue;
	public float yDisplacement;
	
	private float fromZValue;
	public float zDisplacement;
		
	public CURVETYPE curveType = CURVETYPE.DESCEND;
	public TWEENMODE mode;
	
	private Transform mTrans;
	
	public Transform cachedTransform
	{
		get
		{
			if (mTrans == null)
				mTrans = transform;
			return mTrans;
		}
	}
	
	/// <summary>
	/// Both endpoints are captured once here, so later changes to the displacement fields have no
	/// effect.
	/// </summary>
	void Start()
	{
		fromXValue = cachedTransform.localPosition.x;
		fromYValue = cachedTransform.localPosition.y;
		fromZValue = cachedTransform.localPosition.z;
		
		fromVector = new Vector3(fromXValue, fromYValue, fromZValue);
		
		toVector = new Vector3 (
			fromXValue + xDisplacement,
			fromYValue + yDisplacement,
			fromZValue + zDisplacement
		);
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
	
	void Update ()
	{
		if (mode.Equals(TWEENMODE.PASSIVE) && !commanded) return;
		
		proportion = Mathf.Max(0, Mathf.Min(proportion, 1));
		// The step is a fixed speed/30 per frame, not scaled by frame time: at speed 1 a full pass
		// takes 30 frames.
		proportion = proportion + (isForward ? 1 : -1) * speed * (1f / 30f);
		
		sineProportion = proportion;
		// DESCEND eases out and ASCEND eases in: at proportion 0.5 they give 0.75 and 0.25.
		if (curveType == CURVETYPE.DESCEND) sineProportion = 1 - (proportion - 1) * (proportion - 1);
		if (curveType == CURVETYPE.ASCEND) sineProportion = proportion * proportion;
		
		cachedTransform.localPosition = Vector3.Lerp(
			fromVector,
			toVector,
			sineProportion
		);
		
		if (mode.Equals(TWEENMODE.LOOP) && proportion >= 1) proportion = 0f;
		
		if (mode.Equals(TWEENMODE.BACK_AND_FORTH))
		{
			if (proportion <= 0 || proportion >= 1) isForward = !isForward;
		}
		else if (mode.Equals(TWEENMODE.PASSIVE))
		{
			if (proportion <= 0 || proportion >= 1) commanded = false;
		}
	}
}
