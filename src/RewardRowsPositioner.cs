/*
 * Builds one RewardRow for each positive payout of reward and stacks the rows vertically under
 * this object. Position must run after reward is set. It instantiates the rows, works out each
 * row's centre height from its rowSpan so that the stack is centred on this object, then parents,
 * places and half-scales each row.
 */
using System.Collections.Generic;
using UnityEngine;

public class RewardRowsPositioner : MonoBehaviour
{
	public Reward reward;

	public readonly int oneRowHeight = 55;

	/// <summary>
	/// Nothing here clears this list, so calling Position again adds a second set of rows to the
	/// first.
	/// </summary>
	private List<GameObject> rows = new List<GameObject>();

	private List<int> yPosList = new List<int>();

	public void Position()
	{
		InitializeRows();
		yPosList = CalculateYPos();
		for (int i = 0; i < rows.Count; i++)
		{
			rows[i].transform.parent = transform;
			rows[i].transform.localPosition = new Vector3(0f, yPosList[i], -1f);
			rows[i].transform.localRotation = Quaternion.identity;
			rows[i].transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
		}
	}

	public void InitializeRows()
	{
		GameObject row;
		// Amounts of zero or less get no row. Rows are added in order: coins, gems, experience,
		// energy, then one per item.
		if (reward.coins > 0)
		{
			row = (GameObject)Object.Instantiate(Resources.Load("RewardRow"));
			row.GetComponent<RewardRow>().setRow(RewardRow.TYPE.COINS, reward.coins);
			rows.Add(row);
		}
		if (reward.gems > 0)
		{
			row = (GameObject)Object.Instantiate(Resources.Load("RewardRow"));
			row.GetComponent<RewardRow>().setRow(RewardRow.TYPE.GEMS, reward.gems);
			rows.Add(row);
		}
		if (reward.exp > 0)
		{
			row = (GameObject)Object.Instantiate(Resources.Load("RewardRow"));
			row.GetComponent<RewardRow>().setRow(RewardRow.TYPE.EXP, reward.exp);
			rows.Add(row);
		}
		if (reward.energy > 0)
		{
			row = (GameObject)Object.Instantiate(Resources.Load("RewardRow"));
			row.GetComponent<RewardRow>().setRow(RewardRow.TYPE.ENERGY, reward.energy);
			rows.Add(row);
		}
		if (!reward.itemIds.Equals(string.Empty))
		{
			// Item ids are read as claim reads them: "{id:x|id:y}" or comma separated, the id before
			// each colon.
			string[] entries = reward.itemIds.TrimStart('{').TrimEnd('}').Split('|', ',');
			foreach (string entry in entries)
			{
				row = (GameObject)Object.Instantiate(Resources.Load("RewardRow"));
				// The id before the colon is parsed with int.Parse, which throws if it is not a
				// number.
				row.GetComponent<RewardRow>().setRow(RewardRow.TYPE.ITEM, int.Parse(entry.Split(':')[0]));
				rows.Add(row);
			}
		}
	}

	private List<int> CalculateYPos()
	{
		List<int> yPositions = new List<int>();
		int totalHeight = 0;
		for (int i = 0; i < rows.Count; i++)
		{
			totalHeight += oneRowHeight * rows[i].GetComponent<RewardRow>().rowSpan;
		}
		// Example: coins, gems and one item give a total of 55 + 55 + 165 = 275. The first y is
		// 137 - 27 = 110, then 55 for gems, then 0 for the item.
		int y = totalHeight / 2 - oneRowHeight / 2;
		for (int j = 0; j < rows.Count; j++)
		{
			yPositions.Add(y);
			y -= oneRowHeight * rows[j].GetComponent<RewardRow>().rowSpan;
		}
		return yPositions;
	}
}
