using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PhotoshotPreviewPopup : Popup
{
	public Action discard;
	public Action save;
	public Texture2D screenshotTexture;
	public Action share;
}
