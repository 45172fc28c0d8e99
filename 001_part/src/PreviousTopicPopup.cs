using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PreviousTopicPopup : Popup
{
	public void setTopic(Topic t) { throw new System.NotImplementedException(); }
}
