/*
 * Spins the object named FEMALE about its local up axis while pressed. Move runs every 0.015 s,
 * raising the speed by 0.1 per tick up to speed and, after release, lowering it to zero.
 */
using UnityEngine;

public class CharacterRotation : MonoBehaviour
{
	public float speed = 1f;
	public bool fadeInSpeed = true;
	public bool fadeOutSpeed = true;

	bool isPressing = false;
	int direction = 1;

	float mSpeed = 0.0f;

	private Transform target;

	void Start ()
	{
		target = GameObject.Find ("FEMALE").transform;
		InvokeRepeating("Move", 0.0f, 0.015f);
	}
	
	private void Move ()
	{
		if(mSpeed <= 0.0f && isPressing == false) {
			return;
		}
		
		if(isPressing == false) {
			// With fadeOutSpeed off, the spin stops on the first tick after release; with it on,
			// each tick takes 0.1 off.
			mSpeed = Mathf.Max(0.0f, fadeOutSpeed ? mSpeed - 0.1f : 0.0f);
		}else {
			mSpeed = Mathf.Max(0.0f, fadeInSpeed ? (Mathf.Min(mSpeed + 0.1f, speed)) : speed);
		}

		target.RotateAroundLocal(Vector3.up, this.direction * 0.1f * mSpeed);
	}

	public void RotateClockwise ()
	{
		StartPressing ();
		this.direction = 1;
	}

	public void RotateAnticlockwise ()
	{
		StartPressing ();
		this.direction = -1;
	}

	public void StartPressing ()
	{
		this.isPressing = true;
	}

	public void FinishPressing ()
	{
		this.isPressing = false;
	}
}
