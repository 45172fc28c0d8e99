using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class SharePhotoPopup : Popup
{
	public Texture2D screenshotTexture;

	// The shot becomes a PNG in the device's writeable folder, which Google+ shares.
	public void ShareClicked()
	{
		string path = UtilsHelper.GetWriteableDirectory() + "/photo_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".png";
		File.WriteAllBytes(path, screenshotTexture.EncodeToPNG());
		GooglePlusManager.SharedManager.SharePhoto(path);
		Hide();
	}
}
