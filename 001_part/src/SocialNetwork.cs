using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SocialNetwork
{
	public enum Type
	{
		FACEBOOK,
		GOOGLEPLUS,
		TWITTER,
	}
}
