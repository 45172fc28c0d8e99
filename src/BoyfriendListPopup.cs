/*
 * A list popup that tweens in and out and can start a tutorial.
 */
using UnityEngine;

public class BoyfriendListPopup : Popup {
	public override void Show() {
		base.Show();
		transform.GetComponent<AnchorTweener>().Forward();
	}

	public override void SilentHide() {
		base.SilentHide();
		transform.GetComponent<AnchorTweener>().Backward();
	}

	public override void Hide() {
		base.Hide();
		transform.GetComponent<AnchorTweener>().Backward();
	}
	public override void OnBackPressed() {
		base.OnBackPressed();
	}

	public void StartTutorial() {
		// The flag is set before the popup calls. HideLatestPopup closes whichever popup is latest
		// after the two show calls.
		QuestFlags.SetFlag(-102, 1);
		PopupManager.ShowTutorialPopup(2, false);
		PopupManager.ShowBoyfriendListPopup(false);
		PopupManager.HideLatestPopup();
	}
}
