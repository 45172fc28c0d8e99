/*
 * Empty marker interface; EvsarixGameObject holds one, and handlers test it for their own
 * interfaces.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Evsarix
{
	public interface IEvsarixCallback
	{
	}
}
