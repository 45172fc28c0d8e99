/*
 * One line of a reward display, set up by setRow either as an amount with a currency icon or as an
 * item with its texture. Item rows report a rowSpan of three row heights, which
 * RewardRowsPositioner uses to space the rows.
 */
using UnityEngine;

public class RewardRow : MonoBehaviour
{
	public enum TYPE
	{
		COINS,
		GEMS,
		EXP,
		ENERGY,
		ITEM,
		SKILL0,
		SKILL1,
		SKILL2,
		SKILL3,
		SKILL4
	}

	public GameObject iconGO;

	public GameObject iconSpriteGO;

	public GameObject xGO;

	public GameObject amountGO;

	public GameObject itemBlock;

	public TYPE type;

	public int amount;

	/// <summary>
	/// Local position that Move keeps forcing onto the item icon.
	/// </summary>
	private Vector3 fixPos = new Vector3(0f, 0f, -3f);

	public int rowSpan = 1;

	public void setRow(TYPE t, int a)
	{
		type = t;
		amount = a;
		// ITEM rows span 3 rows, every other type spans 1.
		rowSpan = ((!type.Equals(TYPE.ITEM)) ? 1 : 3);
		float iconScale = 2f;
		if (t != TYPE.ITEM)
		{
			itemBlock.SetActive(false);
			amountGO.GetComponent<UILabel>().text = amount + string.Empty;
			UISprite icon = iconGO.GetComponent<UISprite>();
			switch (t)
			{
			case TYPE.COINS:
				icon.spriteName = "top_menu_coin";
				break;
			case TYPE.GEMS:
				icon.spriteName = "top_menu_gem";
				break;
			case TYPE.EXP:
				icon.spriteName = "top_menu_lv";
				iconScale = 1.5f;
				break;
			case TYPE.ENERGY:
				icon.spriteName = "top_menu_energy";
				iconScale = 1.6f;
				break;
			case TYPE.ITEM:
				break;
			}
			// The sprite is first set to its native pixel size, then scaled: by 2 by default, 1.5
			// for experience and 1.6 for energy.
			icon.MakePixelPerfect();
			icon.transform.localScale = new Vector3(icon.transform.localScale.x * iconScale, icon.transform.localScale.y * iconScale, icon.transform.localScale.z * iconScale);
		}
		else
		{
			iconGO.SetActive(false);
			xGO.SetActive(false);
			amountGO.SetActive(false);
			itemBlock.SetActive(true);
			// For ITEM rows the second argument is an item id, not an amount.
			Item item = Items.getItem(a);
			UITexture iconTexture = iconSpriteGO.GetComponent<UITexture>();
			Texture2D iconOfItem = Items.GetIconOfItem(item);
			iconTexture.material = new Material(Shader.Find("Unlit/Transparent"));
			iconTexture.material.mainTexture = iconOfItem;
			iconSpriteGO.transform.localScale = new Vector3(256f, 256f, 1f);
			// From now on, Move runs every 0.015 seconds and pins the icon at (0, 0, -3) relative
			// to its parent.
			InvokeRepeating("Move", 0f, 0.015f);
		}
	}

	private void Move()
	{
		iconSpriteGO.transform.localPosition = fixPos;
	}
}
