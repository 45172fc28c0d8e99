using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SharePhotoPopup : Popup
{
	public Texture2D screenshotTexture;

	// The shot is written as the preview's save writes it, and Google+ shares the file.
	public void ShareClicked()
	{
		GooglePlusManager.SharedManager.SharePhoto(PhotoshotPreviewPopup.WriteShot(screenshotTexture));
		Hide();
	}
}
