/*
 * Banner sizes; the bridge sends one of these member names as text.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Evsarix.BannerAd
{
	public enum BannerSize
	{
		SMALL,
		MEDIUM,
		LARGE,
	}
}
