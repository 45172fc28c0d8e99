using UnityEngine;
using System.Collections;

/// <summary>
/// Scene controller for photo mode. It poses the shared character, runs the flash tween loop,
/// captures the screen and receives the preview popup's save, discard and share callbacks.
/// </summary>
public class PhotoshotScene : MonoBehaviour, PhotoshotPreviewPopupCallbackInterface {
	
	/// <summary>
    /// The left arrow.
    /// </summary>
	public GameObject leftArrow;
	
	/// <summary>
    /// The right arrow.
    /// </summary>
	public GameObject rightArrow;
	
	/// <summary>
    /// The scroll panel group.
    /// </summary>
	public GameObject scrollPanelGroup;
	
	/// <summary>
    /// The ui panel.
    /// </summary>
	public GameObject uiPanel;
	
	/// <summary>
    /// The flash panel.
    /// </summary>
	public GameObject flashPanel;
	
	/// <summary>
    /// The bg texture.
    /// </summary>
	public UITexture bgTexture;
	
	/// <summary>
    /// The show panel button.
    /// </summary>
	public UISprite showPanelButton;
	
    /// <summary>
    /// The main character.
    /// </summary>
    private GameObject mainCharacter;

    /// <summary>
    /// The character reference.
    /// </summary>
    private GameObject characterRef;
	
	/// <summary>
    /// The tween.
    /// </summary>
	private float tween = 0;
	public float[] xDisplacement = new float[]{30, 120};

	/// <summary>
    /// Determines whether magnifying.
    /// </summary>
	private bool isMagnifying = false;

	/// <summary>
    /// The magnify mode.
    /// </summary>
	private int magnifyMode = 0;
	
	/// <summary>
    /// Determines whether [is show panel].
    /// </summary>
	private bool isShowPanel = true;
	
    /// <summary>
    /// Starts this instance.
    /// </summary>
    private System.Collections.IEnumerator Start() {
        // The character object is the one kept in Globals, so it is moved under GirlParent rather
        // than instantiated, and the same object persists after the scene unloads.
        GameObject charRefObj = GameObject.Find("CharacterReference");
		GameObject girlParentObj = GameObject.Find("GirlParent");
		
        this.mainCharacter = Globals.globalCharacter;
		this.mainCharacter.transform.parent = girlParentObj.transform;
        // The pose from CharacterReference is applied before generation so that the generated
        // character starts at the scene's reference position.
        this.mainCharacter.GetComponent<CharacterManager>().SetPRSbyReference(charRefObj);
        // Start is a coroutine so the backup below is only taken once the character has finished
        // generating.
        yield return this.StartCoroutine(this.mainCharacter.GetComponent<CharacterManager>().EnumGenerateCharacter(Globals.mainPlayer));
		
        this.characterRef = charRefObj;
		
        // record main character wearing backup
        Globals.wearingBackup.Clear();
        // The wearing list is copied item by item into the global backup, so later changes to
        // wearingItems in this scene leave the backup untouched.
        foreach (Item i in Globals.mainPlayer.wearingItems) {
            Globals.wearingBackup.Add(i);
        }
		
		SoundManager.SharedManager.ChangeMusic("SuperstarStory_home_remix0");
    }
	
	/// <summary>
    /// Update this instance.
    /// </summary>
	private void Update() {
    }
	
	/// <summary>
    /// Backs the button clicked.
    /// </summary>
	public void BackButtonClicked() {
        SceneManager.SharedManager.LoadScene(Scenes.HOME, true);
	}
	
	/// <summary>
    /// Shows the panel button clicked.
    /// </summary>
	public void ShowPanelButtonClicked() {
		// The flag flips first and the arrow and tween then follow the new state. An open panel
		// shows the button unrotated and tweens backward; a closed panel rotates the button 180
		// degrees and tweens forward.
		this.isShowPanel = !this.isShowPanel;
		if (this.isShowPanel) {
			this.showPanelButton.transform.localRotation = Quaternion.identity;
			this.scrollPanelGroup.GetComponent<AnchorTweener>().Backward();
		} else {
			this.showPanelButton.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 180));
			this.scrollPanelGroup.GetComponent<AnchorTweener>().Forward();
		}
	}
	
	/// <summary>
    /// Camera button clicked.
    /// </summary>
	public void CameraButtonClicked() {
		SoundManager.SharedManager.PlaySFX("take_photo");
		// Enabling the tween starts the fade to white. Its finished callback, OnFlashed, is wired
		// by OnFlashFinished and must already be set on the component when this runs.
		TweenAlpha flashAlpha = this.flashPanel.GetComponent<TweenAlpha>();
		flashAlpha.enabled = true;
	}

	/// <summary>
    /// Hides the panel clicked.
    /// </summary>
	public void HidePanelClicked() {
		this.ShowPanelButtonClicked();
	}
	
	/// <summary>
    /// Raises the flashed event.
    /// </summary>
	public void OnFlashed() {
		Log.Debug ("On Flash Finished");
		TweenAlpha flashAlpha = this.flashPanel.GetComponent<TweenAlpha>();
		// The finished tween is replaced with a new component rather than reset. The new one fades
		// from white back to clear over 0.3 seconds and then calls OnFlashFinished.
		Destroy(flashAlpha);
		TweenAlpha newFlashAlpha = this.flashPanel.AddComponent<TweenAlpha>();
		newFlashAlpha.delay = 0;
		newFlashAlpha.duration = 0.3f;
		newFlashAlpha.from = 1;
		newFlashAlpha.to = 0;
		newFlashAlpha.enabled = true;
		newFlashAlpha.eventReceiver = this.gameObject;
		newFlashAlpha.callWhenFinished = "OnFlashFinished";
	}
	
	/// <summary>
    /// Raises the flash finished event.
    /// </summary>
	public void OnFlashFinished() {
		TweenAlpha flashAlpha = this.flashPanel.GetComponent<TweenAlpha>();
		// This rebuilds the fade-in tween and leaves it disabled, so the next CameraButtonClicked
		// can replay it with OnFlashed as its callback. It matches the one the camera button
		// enables: a 0.05 s delay, then 0.25 s from 0 to 1.
		Destroy(flashAlpha);
		TweenAlpha newFlashAlpha = this.flashPanel.AddComponent<TweenAlpha>();
		newFlashAlpha.delay = 0.05f;
		newFlashAlpha.duration = 0.25f;
		newFlashAlpha.from = 0;
		newFlashAlpha.to = 1;
		newFlashAlpha.enabled = false;
		newFlashAlpha.eventReceiver = this.gameObject;
		newFlashAlpha.callWhenFinished = "OnFlashed";
		// The capture starts only after the flash has faded out, so the white overlay does not
		// appear in the photo.
		this.StartCoroutine(this.CapturePhoto());
	}
	
	/// <summary>
    /// Shows the UI.
    /// </summary>
	/// <param name='show'>
    /// Show.
    /// </param>
	public void SetShowUI(bool show) {
		this.scrollPanelGroup.SetActive(show);
		this.uiPanel.SetActive(show);
	}
	
	/// <summary>
    /// Captures the photo.
    /// </summary>
	public IEnumerator CapturePhoto() {
		// The UI is hidden and the read waits for end of frame, so ReadPixels copies a fully
		// rendered frame that contains no scroll list or buttons.
		this.SetShowUI(false);
		yield return new WaitForEndOfFrame();
		// RGB24 with no mipmaps at full screen size. Every capture allocates a new texture, and
		// ownership passes to the preview popup.
		Texture2D texture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
		texture.ReadPixels(new Rect(0f, 0f, Screen.width, Screen.height), 0, 0);
		texture.Apply();
		PopupManager.ShowPhotoshotPreviewPopup(this, texture, false);
	}
	
	/// <summary>
    /// Raises the photoshot preview popup save event.
    /// </summary>
	public void OnPhotoshotPreviewPopupSave() {
		Log.Debug("PhotoshotPopup Listener save");
		// Every popup outcome restores the UI hidden by CapturePhoto.
		this.SetShowUI(true);
	}
	
	/// <summary>
    /// Raises the photoshot preview popup discard event.
    /// </summary>
	public void OnPhotoshotPreviewPopupDiscard() {
		Log.Debug("PhotoshotPopup Listener Discard");
		this.SetShowUI(true);
	}
	
	/// <summary>
    /// Raises the photoshot preview popup share event.
    /// </summary>
	public void OnPhotoshotPreviewPopupShare() {
		Log.Debug("PhotoshotPopup Listener Share");
		this.SetShowUI(true);
	}
}
