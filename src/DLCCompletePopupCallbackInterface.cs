/*
 * Interface for the OK and cancel answers of the completion popup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public interface DLCCompletePopupCallbackInterface
{
	void OnDLCCompletePopupCancelClicked();
	void OnDLCCompletePopupOKClicked();
}
