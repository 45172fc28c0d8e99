/*
 * Builds a four-item terms text from a bullet symbol and four localized strings and puts it into
 * the description label. Placeholder tokens in that text become the localized currency names.
 * Showing and hiding the popup also runs its AnchorTweener forward or backward.
 */
using UnityEngine;

public class ATMTermsPopup : Popup {
	public GameObject descObj;

	public override void Start () {
		string rule = Language.Get("msg_specialSymbol1");
		string term1 = rule + "  " + Language.Get("atmBubble_term1");
		string term2 = rule + "  " + Language.Get("atmBubble_term2");
		string term3 = rule + "  " + Language.Get("atmBubble_term3");
		string term4 = rule + "  " + Language.Get("atmBubble_term4");
		// Each term is prefixed with the bullet and separated from the next by a blank line.
		string terms = "" + term1 + "\r\n\r\n" + term2 + "\r\n\r\n" + term3 + "\r\n\r\n" + term4;
		if (descObj != null)
			descObj.GetComponent<UISysFontLabel>().Text = terms.Replace("[Gem image]", Language.Get("currency_gems")).Replace("[Coin image]", Language.Get("currency_coins"));
		base.Start();
	}

	public override void Show()
	{
		base.Show();
		transform.GetComponent<AnchorTweener>().Forward();
	}

	public override void Hide()
	{
		// The backward tween starts before the base hide runs, here and in SilentHide.
		transform.GetComponent<AnchorTweener>().Backward();
		base.Hide();
	}
	public override void SilentHide()
	{
		transform.GetComponent<AnchorTweener>().Backward();
		base.SilentHide();
	}
	public override void OnBackPressed()
	{
		base.OnBackPressed();
	}
}
