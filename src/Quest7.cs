/*
 * Runs a quest to buy one item from a given subcategory in a given shop. The appearance check
 * picks a random shop and collects the subcategories that hold at least one item the player does
 * not own and has the level for. If any are found, it stores the shop id in flag 13 and one of
 * those subcategories, chosen at random, in flag 14. The quest finishes when flag 15 reaches 1,
 * and stopping or finishing it clears all three flags.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Quest7 Class controls the information and behaviour of the Quest7.
/// The Quest7 information (such as description) is stored in the configurations file.
/// </summary>
public class Quest7 : QuestAction
{
	public Quest7 ()
	{
	}

	#region implemented abstract members of QuestAction
	
	/// <summary>
	/// “Q7: Buy items” 
	/// </summary>
	public override bool AppearRequirement ()
	{
		// The quest stays hidden while quest 108 or quest 109 is current.
		if (Quests.currentQuests.Contains(Quests.GetQuest(108)))
		{
			return false;
		}
		else if (Quests.currentQuests.Contains(Quests.GetQuest(109)))
		{
			return false;
		}
		
		// A shop is chosen only while flag 13 is 0, so an earlier choice lasts until stop or
		// finish.
		if (QuestFlags.GetFlag(13).intValue == 0)
		{
			Shop tmpShop = Shops.getRandomShop();
			if (tmpShop != null)
			{
				UnityEngine.Debug.Log("checking requiremtn of Q7 A");
				
				//弹出已经检查过的同subcategory的
				List<int> subcats = new List<int>();
				// Once a subcategory is in subcats, later items from it are skipped. With unowned,
				// reachable items A (subcategory 4), B (4) and C (7), subcats ends as [4, 7].
				Dictionary<int, int> subcatsItemNum = new Dictionary<int, int>();
				foreach (Item item in tmpShop.items)
				{
					bool itemOwned = Globals.mainPlayer.owningItems.Contains(item);
					bool levelReach = (Globals.mainPlayer.Level >= item.requiredLevel);
					bool alreadyConsiderSubcat = subcats.Contains(item.subCategoryId);
					
					if (!itemOwned && levelReach && !alreadyConsiderSubcat)
					{
						if (!subcatsItemNum.ContainsKey(item.subCategoryId))
						{
							subcatsItemNum.Add(item.subCategoryId, 1);
						}
						else
						{
							subcatsItemNum[item.subCategoryId] = subcatsItemNum[item.subCategoryId] + 1;
						}
						
						//一个种类有一个item
						if (subcatsItemNum[item.subCategoryId] >= 1)
						{
							subcats.Add(item.subCategoryId);
						}
					}
				}
				
				// If no item qualifies, the flags stay 0 and the quest stays hidden, and the next
				// check tries another random shop.
				if (subcats.Count > 0)
				{
					QuestFlags.SetFlag(13, tmpShop.shopId);
					// The int overload of Random.Range leaves out its upper bound, so the index
					// runs from 0 to Count minus 1.
					QuestFlags.SetFlag(14, subcats[UnityEngine.Random.Range(0, subcats.Count)]);
				}
			}
		}
		
		if (QuestFlags.GetFlag(13).intValue == 0) return false;
		return true;
	}
	
	
	public override bool FinishRequirement ()
	{
		return (QuestFlags.GetFlag(15).intValue >= 1);
	}
	
	
	public override void OnQuestGo ()
	{
		// The shop must be placed in VisitShop.shop before the shop scene is loaded.
		VisitShop.shop = Shops.GetShopById(QuestFlags.GetFlag(13).intValue);
		SceneManager.SharedManager.LoadScene(Scenes.SHOP, true);
	}
	
	
	public override void OnQuestStart ()
	{
		
	}
	
	
	public override void OnQuestStop ()
	{
		QuestFlags.SetFlag(13, 0);
		QuestFlags.SetFlag(14, 0);
		QuestFlags.SetFlag(15, 0);
	}
	
	
	public override void OnFinishRequirementMeet ()
	{
		QuestFlags.SetFlag(13, 0);
		QuestFlags.SetFlag(14, 0);
		QuestFlags.SetFlag(15, 0);
	}
	
	
	public override string GetQuestDescription ()
	{
		// %1 is the count of 1, %2 is the description of the subcategory in flag 14, and %3 is the
		// name of the shop in flag 13.
		return (Language.Get(quest.description)
			.Replace("%1", "1")
			.Replace("%2", ItemSubcategories.getSubcategory(QuestFlags.GetFlag(14).intValue).subcategoryDescription)
			.Replace("%3", Shops.GetShopById(QuestFlags.GetFlag(13).intValue).shopName+ string.Empty));
	}
	
	
	public override string GetQuestProgress ()
	{
		return (QuestFlags.GetFlag(15).intValue + "/1");
	}
	
	#endregion
}
