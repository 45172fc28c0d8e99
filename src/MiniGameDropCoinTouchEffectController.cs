/*
 * Destroys its own game object when OnTouchEffectFadedOut is called.
 */
using UnityEngine;

public class MiniGameDropCoinTouchEffectController : MonoBehaviour
{
	public void OnTouchEffectFadedOut()
	{
		Destroy (gameObject);
	}
}
