/*
 * A popup that keeps the Topic given to setTopic in its topic field.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PreviousTopicPopup : Popup
{
	public Topic topic;

	public void setTopic(Topic t)
	{
		topic = t;
	}
}
