/*
 * Turns GirlParent about y from the draggable panel's horizontal offset, read every frame, and
 * wraps that offset into ±360 when a drag ends.
 */
using UnityEngine;

public class CharacterRotationScroller : MonoBehaviour
{
	public GameObject rotationTarget;
	UIDraggablePanel mainPanel;

	void Start ()
	{
		mainPanel = this.transform.GetComponent<UIDraggablePanel> ();
		mainPanel.onDragFinished += new UIDraggablePanel.OnDragFinished (Normalize);
		rotationTarget = GameObject.Find ("GirlParent");
	}

	Vector3 targetAngles;

	void Update ()
	{
		targetAngles = rotationTarget.transform.localEulerAngles;
		// The sign is flipped: a panel x of 90 gives a y angle of -90.
		targetAngles.y = this.transform.localPosition.x * -1;
		rotationTarget.transform.localEulerAngles = targetAngles;
	}

	public void MakeUndraggable ()
	{
		this.transform.GetComponentInChildren<BoxCollider> ().size = Vector3.zero;
	}

	private void Normalize ()
	{
		// Example: x = 800 becomes 440, then 80.
		while (this.transform.localPosition.x > 360f) {
			Vector3 newPos = this.transform.localPosition;
			newPos.x -= 360;
			this.transform.localPosition = newPos;
		}

		while (this.transform.localPosition.x < -360f) {
			Vector3 newPos = this.transform.localPosition;
			newPos.x += 360;
			this.transform.localPosition = newPos;
		}
	}
}
