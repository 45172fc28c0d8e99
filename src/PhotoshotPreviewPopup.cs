using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Shows the shot just taken; save, share and discard each tell the photo scene and hide the popup.
/// </summary>
public class PhotoshotPreviewPopup : Popup
{
	public Action discard;
	public Action save;
	public Texture2D screenshotTexture;
	public Action share;

	public override void Start()
	{
		UITexture photo = GetComponentInChildren<UITexture>();
		photo.material = new Material(Shader.Find("Unlit/Texture"));
		photo.material.mainTexture = screenshotTexture;
		base.Start();
	}

	// Writes the shot as a PNG in the device's writeable folder and gives its path.
	public static string WriteShot(Texture2D shot)
	{
		string path = UtilsHelper.GetWriteableDirectory() + "/photo_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".png";
		File.WriteAllBytes(path, shot.EncodeToPNG());
		return path;
	}

	// The saved PNG is scanned by the device.
	public void SaveClicked()
	{
		UtilsHelper.RefreshDirectoryWithFileName(WriteShot(screenshotTexture));
		if (save != null)
			save();
		Hide();
	}

	public void ShareClicked()
	{
		PopupManager.ShowSharePhotoPopup(screenshotTexture, true);
		if (share != null)
			share();
		Hide();
	}

	public void DiscardClicked()
	{
		if (discard != null)
			discard();
		Hide();
	}
}
