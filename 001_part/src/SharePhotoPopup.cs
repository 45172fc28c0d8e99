using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SharePhotoPopup : Popup
{
	public Texture2D screenshotTexture;
}
