/*
 * Empty class; the banner handler passes a new one with each load.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Evsarix.BannerAd
{
	public class BannerAdResponse
	{
	}
}
