using System.Collections.Generic;
using UnityEngine;

public class RewardRowsPositioner : MonoBehaviour
{
	public Reward reward;

	/// <summary>
	/// Height in local units of a row whose span is 1.
	/// </summary>
	public readonly int oneRowHeight = 55;

	private List<GameObject> rows = new List<GameObject>();

	private List<int> yPosList = new List<int>();

	public void Position()
	{
		// Rows are appended, so calling Position again adds a second set of rows on top of the
		// first.
		InitializeRows();
		yPosList = CalculateYPos();
		for (int i = 0; i < rows.Count; i++)
		{
			rows[i].transform.parent = base.transform;
			// Rows are parented here, so their position, rotation and half scale are relative to
			// this object.
			rows[i].transform.localPosition = new Vector3(0f, yPosList[i], -1f);
			rows[i].transform.localRotation = Quaternion.identity;
			rows[i].transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
		}
	}

	public void InitializeRows()
	{
		GameObject gameObject;
		if (reward.coins > 0)
		{
			gameObject = (GameObject)Object.Instantiate(Resources.Load("RewardRow") as GameObject);
			gameObject.GetComponent<RewardRow>().setRow(RewardRow.TYPE.COINS, reward.coins);
			rows.Add(gameObject);
		}
		if (reward.gems > 0)
		{
			gameObject = (GameObject)Object.Instantiate(Resources.Load("RewardRow") as GameObject);
			gameObject.GetComponent<RewardRow>().setRow(RewardRow.TYPE.GEMS, reward.gems);
			rows.Add(gameObject);
		}
		if (reward.exp > 0)
		{
			gameObject = (GameObject)Object.Instantiate(Resources.Load("RewardRow") as GameObject);
			gameObject.GetComponent<RewardRow>().setRow(RewardRow.TYPE.EXP, reward.exp);
			rows.Add(gameObject);
		}
		if (reward.energy > 0)
		{
			gameObject = (GameObject)Object.Instantiate(Resources.Load("RewardRow") as GameObject);
			gameObject.GetComponent<RewardRow>().setRow(RewardRow.TYPE.ENERGY, reward.energy);
			rows.Add(gameObject);
		}
		if (!reward.itemIds.Equals(string.Empty))
		{
			// Item ids are read as claim reads them: "{id:x|id:y}" or comma separated, the id before
			// each colon.
			string[] array = reward.itemIds.TrimStart('{').TrimEnd('}').Split('|', ',');
			foreach (string text in array)
			{
				gameObject = (GameObject)Object.Instantiate(Resources.Load("RewardRow") as GameObject);
				gameObject.GetComponent<RewardRow>().setRow(RewardRow.TYPE.ITEM, int.Parse(text.Split(':')[0]));
				rows.Add(gameObject);
			}
		}
	}

	/// <summary>
	/// Stacks rows top to bottom centred on zero, by each row's span. Example: coins (span 1) and
	/// one item (span 3) give total 220, first y = 110 - 27 = 83, second y = 83 - 55 = 28.
	/// </summary>
	private List<int> CalculateYPos()
	{
		List<int> list = new List<int>();
		int count = rows.Count;
		int num = 0;
		for (int i = 0; i < rows.Count; i++)
		{
			num += oneRowHeight * rows[i].GetComponent<RewardRow>().rowSpan;
		}
		int num2 = num / 2 - oneRowHeight / 2;
		for (int j = 0; j < rows.Count; j++)
		{
			list.Add(num2);
			num2 -= oneRowHeight * rows[j].GetComponent<RewardRow>().rowSpan;
		}
		return list;
	}
}
