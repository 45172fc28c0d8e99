/*
 * Each frame, tints this object's SkinnedMeshRenderer material between fromRGB and toRGB, using a
 * scroll bar's value as the blend.
 */
using UnityEngine;

public class ShaderInterpolation : MonoBehaviour
{
	public UIScrollBar scrollBar;

	public int[] fromRGB = new int[3] { 255, 255, 255 };

	public int[] toRGB = new int[3] { 128, 94, 94 };

	private void Start()
	{
		if (scrollBar == null)
		{
			scrollBar = GameObject.Find("Scroll Bar").GetComponent<UIScrollBar>();
		}
		// Starts at the midpoint; with the default colours the tint is (191.5, 174.5, 174.5) /
		// 255.
		scrollBar.scrollValue = 0.5f;
	}

	private void Update()
	{
		// The 0 to 255 values are blended, then divided by 255. Alpha keeps the material's current
		// value.
		transform.GetComponent<SkinnedMeshRenderer>().material.SetColor("_Color", new Color(Mathf.Lerp(fromRGB[0], toRGB[0], scrollBar.scrollValue) / 255f, Mathf.Lerp(fromRGB[1], toRGB[1], scrollBar.scrollValue) / 255f, Mathf.Lerp(fromRGB[2], toRGB[2], scrollBar.scrollValue) / 255f, transform.GetComponent<SkinnedMeshRenderer>().material.GetColor("_Color").a));
	}
}
