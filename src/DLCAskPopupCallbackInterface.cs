/*
 * DownloadManager implements this and passes itself to ShowDLCAskPopup to get the answer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public interface DLCAskPopupCallbackInterface
{
	void OnDLCAskPopupNo();
	void OnDLCAskPopupYes();
}
