using System;
using System.Collections;
using UnityEngine;

namespace Evsarix.VirtualStore
{
	/// <summary>
	/// Parsed by member name, so renaming a member breaks incoming product data.
	/// </summary>
	public enum ProductType
	{
		CONSUMABLE,
		NON_CONSUMABLE,
		SUBSCRIPTION,
	}
}
