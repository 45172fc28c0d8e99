/*
 * Turns one DLC's server data, delivered as nested Hashtables, into game objects, checks them, and
 * merges them into the game's global stores. The constructor only stores the raw tables.
 * ConvertToListInside, or the ConvertToList coroutine, then fills the typed lists, reading numbers
 * through TryToParse so that missing or non-numeric values become invalidCode. CheckValidity
 * rejects the config if it finds such a marker, required text left empty, or an id that resolves
 * nowhere. Commit replaces or adds each object in the global stores, saves them and records dlcId
 * as the current DLC version, while CommitAppUpdate runs a bundled SQL script in one transaction
 * and records the same version.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// One instance describes a single DLC: the Hashtable fields are the input to ConvertToListInside
/// and the List fields are its output, which CheckValidity and Commit read afterwards.
/// </summary>
public class DLCConfig {

	public int dlcId;
	public string dlcVersion = string.Empty;
	public string dlcContent = string.Empty;
	public bool isAppUpdate;

	public int dlcLevel;

	/*
	 *The objects that are retrieved from the server, it present the DLC config 
	 */
	public Hashtable itemsHT;
	public Hashtable rewardsHT;
	public Hashtable jobsHT;
	public Hashtable itemConflictsHT;
	public Hashtable shopsHT;
	public Hashtable boyfriendsHT;
	/// <summary>
	/// Entries of packagesHT are flat tables read straight into DLCPackage, whereas item and
	/// boyfriend bundles come from tables nested inside their own entries.
	/// </summary>
	public Hashtable packagesHT;

	/*
	 * The objects that are use on the game, after being convert from above objects
	 */
	public List<Item> items = new List<Item>();
	public List<Reward> rewards = new List<Reward>();
	public List<Job> jobs = new List<Job>();
	public List<ItemConflictDB> itemConflictDBs = new List<ItemConflictDB>();
	public List<Shop> shops = new List<Shop>();
	public List<Boyfriend> boyfriends = new List<Boyfriend>();
	public List<DLCPackage> packages = new List<DLCPackage>();

	/// <summary>
	/// TryToParse returns this marker for a missing or non-numeric value; CheckValidity treats any
	/// numeric field equal to it as invalid, and the charisma parser stores it when the pair is
	/// malformed.
	/// </summary>
	int invalidCode = -99999999;

	/// <summary>
	/// With every table left null, ConvertToListInside skips all sections, the lists stay empty and
	/// CheckValidity returns true.
	/// </summary>
	public DLCConfig () {
	}
	
	/*
	 * Constructor
	 */
	public DLCConfig (int pDlcId, string pDlcVersion, Hashtable pItemsHT, Hashtable pRewardsHT, Hashtable pJobsHT, Hashtable pItemConflictsHT, Hashtable pShopsHT, Hashtable pBoyfriendsHT, Hashtable pPackagesHT) {
		// Nothing is converted here; ConvertToList or ConvertToListInside must run before
		// CheckValidity or Commit, which read only the lists.
		dlcId = pDlcId;
		dlcVersion = pDlcVersion;
		itemsHT = pItemsHT;
		rewardsHT = pRewardsHT;
		jobsHT = pJobsHT;
		itemConflictsHT = pItemConflictsHT;
		shopsHT = pShopsHT;
		boyfriendsHT = pBoyfriendsHT;
		packagesHT = pPackagesHT;
	}

	/// <summary>
	/// The whole conversion runs synchronously in the first step and the coroutine then yields
	/// once, so nothing is spread over several frames.
	/// </summary>
	public IEnumerator ConvertToList () {
		ConvertToListInside ();
		yield return null;
	}
	
	/// <summary>
	/// Each section runs only when its table is non-null and reads only the table's Values,
	/// ignoring keys, in the hashtable's enumeration order. Every value must be a Hashtable for the
	/// foreach cast to succeed. Results are appended, so a second call adds every entry again.
	/// </summary>
	public void ConvertToListInside () {
		if ( itemsHT != null ) {
			ArrayList listItems = new ArrayList( itemsHT.Values );
			foreach ( Hashtable element in listItems ) {
				Item newItem = new Item ( TryToParse(element["itemId"]) );
				newItem.itemName = element["itemName"] != null ? element["itemName"].ToString () : string.Empty;
				// Only the exact string "true" gives true; "True", "1" or a missing key give
				// false.
				newItem.visibility = element["visibility"] != null ? element["visibility"].ToString ().Equals("true") ? true : false : false;
				newItem.subCategoryId = TryToParse(element["subcategoryId"]);
				// A missing brandId or featureId becomes 0, but a present non-numeric one becomes
				// invalidCode, which CheckValidity rejects for featureId.
				newItem.brandId = element["brandId"] != null ? TryToParse(element["brandId"]) : 0;
				newItem.price = TryToParse ( element["price"] );
				newItem.gems = TryToParse ( element["gems"] );
				newItem.requiredLevel = TryToParse ( element["requiredLevel"] );
				newItem.featureId = element["featureId"] != null ? TryToParse(element["featureId"]) : 0;
				// The value must be two comma-separated numbers: "12,7" gives sexy 12 and lively
				// 7, while "12" or "1,2,3" set both to invalidCode and the item then fails
				// CheckValidity.
				if ( element["charisma"] != null && element["charisma"].ToString ().Split (',').Length == 2 ) {
					newItem.sexy = TryToParse ( element["charisma"].ToString ().Split(',')[0] );
					newItem.lively = TryToParse ( element["charisma"].ToString ().Split(',')[1] );
				} else {
					newItem.sexy = invalidCode;
					newItem.lively = invalidCode;
				}
				// DLC items are created with rewardId -1.
				newItem.rewardId = -1;
				newItem.dlcId = TryToParse ( element["dlcId"].ToString () );
				newItem.meta = element["meta"] != null ? element["meta"].ToString () : string.Empty;
				newItem.texMeta = element["texMeta"] != null ? element["texMeta"].ToString () : string.Empty;
				newItem.colorMeta = element["colorMeta"] != null ? element["colorMeta"].ToString () : string.Empty;
				// A package is kept only when it has both hashValue and url, so md5Hashs and
				// bundleUrls grow together and index i of one belongs with index i of the other.
				if ( element["itemPackages"] != null ) {
					ArrayList listPackages = new ArrayList( ((Hashtable)element["itemPackages"]).Values );
					foreach ( Hashtable package in listPackages ) {
						if ( package["hashValue"] != null && package["url"] != null ) {
							newItem.md5Hashs.Add ( package["hashValue"].ToString () );
							// Every backslash is removed, so "a\/b" becomes "a/b".
							newItem.bundleUrls.Add ( package["url"].ToString ().Replace ("\\", string.Empty) );
						}
					}
				}
				newItem.iconUrl = element["iconURL"] != null ? element["iconURL"].ToString () : string.Empty;
				newItem.textureUrl = element["textureURL"] != null ? element["textureURL"].ToString () : string.Empty;
				
				items.Add ( newItem );
			}
		}
		
		if ( rewardsHT != null ) {
			ArrayList listRewards = new ArrayList( rewardsHT.Values );
			foreach ( Hashtable element in listRewards ) {
				// Numeric fields go through TryToParse and are checked in CheckValidity; itemIds
				// stays a raw comma-separated string that CheckValidity resolves id by id.
				Reward newReward = new Reward ( TryToParse(element["rewardId"]) );
				newReward.remainder = TryToParse(element["remainder"]);
				newReward.coins = TryToParse(element["coins"]);
				newReward.gems = TryToParse(element["gems"]);
				newReward.exp = TryToParse(element["exp"]);
				newReward.energy = TryToParse(element["energy"]);
				newReward.itemIds = element["itemIds"] != null ? element["itemIds"].ToString () : string.Empty;
				// Skills are built from the raw text through Skill's string constructor.
				newReward.skills = new Skill ( element["skills"].ToString () );
				
				rewards.Add ( newReward );
			}
		}
		
		if ( jobsHT != null ) {
			ArrayList listJobs = new ArrayList( jobsHT.Values );
			foreach ( Hashtable element in listJobs ) {
				// Missing text fields become empty strings; an empty visibleForSkill later fails
				// CheckValidity.
				Job newJob = new Job (TryToParse(element["jobId"]));
				newJob.sortOrder = TryToParse(element["sortOrder"]);
				newJob.levelRequired = TryToParse(element["levelRequired"]);
				newJob.expireTime = TryToParse(element["expireTime"]);
				newJob.visibleForSkill = element["visibleForSkill"] != null ? element["visibleForSkill"].ToString () : string.Empty;
				newJob.title = element["title"] != null ? element["title"].ToString () : string.Empty;
				newJob.description = element["description"] != null ? element["description"].ToString () : string.Empty;
				newJob.timeRequired = TryToParse(element["timeRequired"]);
				newJob.timeLeft = TryToParse(element["timeLeft"]);
				newJob.gemsToFinish = TryToParse(element["gemsToFinish"]);
				newJob.rewardId = TryToParse(element["rewardId"]);
				newJob.activityId = TryToParse(element["activityId"]);

				jobs.Add (newJob);
			}
		}
		
		if ( itemConflictsHT != null ) {
			ArrayList listItemConflicts = new ArrayList( itemConflictsHT.Values );
			foreach ( Hashtable element in listItemConflicts ) {
				// What the two ids refer to, subcategory or item, depends on conflictType and is
				// checked in CheckValidity.
				int attacker = TryToParse(element["conflictId1"]);
				int defenser = TryToParse(element["conflictId2"]);
				ItemConflicts.ConflictType conflictType = ItemConflicts.ConflictType.NULL;
				ItemConflicts.ConflictAction conflictAction = ItemConflicts.ConflictAction.NULL;
				// Enum.IsDefined with a string matches member names exactly and case-sensitively,
				// so an unknown name such as "s2s" leaves the NULL default, which CheckValidity
				// rejects.
				if ( Enum.IsDefined( typeof( ItemConflicts.ConflictType), element["conflictType"].ToString () ) ) {
					conflictType = (ItemConflicts.ConflictType)Enum.Parse( typeof( ItemConflicts.ConflictType), element["conflictType"].ToString () );
				}
				if ( Enum.IsDefined( typeof( ItemConflicts.ConflictAction), element["conflictAction"].ToString () ) ) {
					conflictAction = (ItemConflicts.ConflictAction)Enum.Parse( typeof( ItemConflicts.ConflictAction), element["conflictAction"].ToString () );
				}
				
				itemConflictDBs.Add ( new ItemConflictDB ( attacker, defenser, conflictType, conflictAction ) );
			}
		}
		
		if ( shopsHT != null ) {
			ArrayList listShops = new ArrayList( shopsHT.Values );
			foreach ( Hashtable element in listShops ) {
				// Items is a comma-separated id list: "4,9,x" gives [4, 9, invalidCode], and the
				// last id then fails IsValidItemId.
				Shop newShop = new Shop ( TryToParse(element["shopId"]) );
				if ( element["items"] != null ) {
					List<int> itemIds = new List<int>();
					foreach ( string varItem in element["items"].ToString ().Split (',') ) {
						itemIds.Add ( TryToParse (varItem) );
					}
					newShop.itemIds = itemIds;
				}
				
				shops.Add ( newShop );
			}
		}
		
		if ( boyfriendsHT != null ) {
			ArrayList listBoys = new ArrayList (boyfriendsHT.Values);
			foreach ( Hashtable element in listBoys ) {
				Boyfriend newBoyfriend = new Boyfriend ( TryToParse(element["boyfriendId"]) );
				newBoyfriend.boyfriendName = element["boyfriendName"] != null ? element["boyfriendName"].ToString () : string.Empty;
				newBoyfriend.title = element["boyfriendTitle"] != null ? element["boyfriendTitle"].ToString () : string.Empty;
				newBoyfriend.meta = element["meta"] != null ? element["meta"].ToString () : string.Empty;
				newBoyfriend.flirtExp = TryToParse(element["flirtExp"]);
				newBoyfriend.maxFlirtExp = TryToParse(element["flirtExpMax"]);
				newBoyfriend.charismaRequired = TryToParse(element["charismaRequired"]);
				newBoyfriend.rewardTimer = TryToParse(element["rewardTimer"]);
				newBoyfriend.meshName = element["meshName"] != null ? element["meshName"].ToString () : string.Empty;
				newBoyfriend.dlcId = TryToParse(element["dlcId"]);
				newBoyfriend.iconURL = element["iconURL"] != null ? element["iconURL"].ToString () : string.Empty;
				// Each package with both hashValue and url overwrites the previous one, so with
				// several packages the last valid one in enumeration order wins.
				if ( element["boyfriendPackages"] != null ) {
					ArrayList listPackages = new ArrayList( ((Hashtable)element["boyfriendPackages"]).Values );
					foreach ( Hashtable package in listPackages ) {
						if ( package["hashValue"] != null && package["url"] != null ) {
							newBoyfriend.md5Hash = package["hashValue"].ToString ();
							newBoyfriend.bundleUrl = package["url"].ToString ().Replace ("\\", string.Empty);
						}
					}
				}
				// In this list and the five below, tokens that fail to parse are dropped instead
				// of stored as invalidCode: "5,,7" gives [5, 7]. The exact-count checks in
				// CheckValidity then catch the dropped token.
				newBoyfriend.flirtCost = new List<int>();
				if ( element["flirtCost"] != null ) {
					string[] varFlirtCost = element["flirtCost"].ToString().Split(',');
					foreach( string varFC in varFlirtCost ) {
						if ( TryToParse(varFC) != invalidCode ) {
							newBoyfriend.flirtCost.Add ( TryToParse(varFC) );
						}
					}
				}
				newBoyfriend.flirtRepeat = new List<int>();
				if ( element["flirtRepeat"] != null ) {
					string[] varFlirtRepeat = element["flirtRepeat"].ToString().Split(',');
					foreach( string varFR in varFlirtRepeat ) {
						if ( TryToParse(varFR) != invalidCode ) {
							newBoyfriend.flirtRepeat.Add ( TryToParse(varFR) );
						}
					}
				}
				newBoyfriend.instantGiftCost = new List<int>();
				if ( element["instantGiftCost"] != null ) {
					string[] varInstantGiftCost = element["instantGiftCost"].ToString().Split(',');
					foreach( string varIGC in varInstantGiftCost ) {
						if ( TryToParse(varIGC) != invalidCode ) {
							newBoyfriend.instantGiftCost.Add ( TryToParse(varIGC) );
						}
					}
				}
				newBoyfriend.location = new List<int>();
				if ( element["location"] != null ) {
					string[] varLocation = element["location"].ToString().Split(',');
					foreach( string varLC in varLocation ) {
						if ( TryToParse(varLC) != invalidCode ) {
							newBoyfriend.location.Add ( TryToParse(varLC) );
						}
					}
				}
				newBoyfriend.rewardIds = new List<int>();
				if ( element["rewardIds"] != null ) {
					string[] varRewardIds = element["rewardIds"].ToString().Split(',');
					foreach( string varRI in varRewardIds ) {
						if ( TryToParse(varRI) != invalidCode ) {
							newBoyfriend.rewardIds.Add ( TryToParse(varRI) );
						}
					}
				}
				newBoyfriend.rewardClaimed = new List<int>();
				if ( element["rewardClaimed"] != null ) {
					string[] varRewardClaimed = element["rewardClaimed"].ToString().Split(',');
					foreach( string varRC in varRewardClaimed ) {
						if ( TryToParse(varRC) != invalidCode ) {
							newBoyfriend.rewardClaimed.Add ( TryToParse(varRC) );
						}
					}
				}
				
				boyfriends.Add ( newBoyfriend );
			}
		}
		
		if ( packagesHT != null ) {
			ArrayList listPackages = new ArrayList (packagesHT.Values);
			foreach ( Hashtable element in listPackages ) {
				DLCPackage newPackage = new DLCPackage ( TryToParse(element["itemPackageId"]) );
				newPackage.platform = element["platform"] != null ? element["platform"].ToString () : string.Empty;
				newPackage.hashValue = element["hashValue"] != null ? element["hashValue"].ToString () : string.Empty;
				newPackage.url = element["url"] != null ? element["url"].ToString () : string.Empty;
				newPackage.dlcId = TryToParse(element["dlcId"].ToString ());
				
				packages.Add ( newPackage );
			}
		}
	}
	
	/// <summary>
	/// An id is valid when it is not invalidCode and resolves in the global Items, in this config's
	/// own not yet committed items, or in the items of any config in DLCConfigs.allDlcConfigs, so a
	/// reference to an item new in this same DLC counts before Commit.
	/// </summary>
	bool IsValidItemId ( int id ) {
		if ( id == invalidCode ) {
			return false;
		}
		if ( Items.getItem ( id ) != null ) {
			return true;
		} else {
			foreach ( Item item in items ) {
				if ( item.itemId == id ) {
					return true;
				}
			}
			foreach ( DLCConfig dlc in DLCConfigs.allDlcConfigs ) {
				foreach ( Item item in dlc.items ) {
					if ( item.itemId == id ) {
						return true;
					}
				}
			}
		}
		return false;
	}
	
	/// <summary>
	/// Same lookup order as IsValidItemId, applied to rewards.
	/// </summary>
	bool IsValidRewardId ( int id ) {
		if ( id == invalidCode ) {
			return false;
		}
		if ( Rewards.getReward ( id ) != null ) {
			return true;
		} else {
			foreach ( Reward reward in rewards ) {
				if ( reward.rewardId == id ) {
					return true;
				}
			}
			foreach ( DLCConfig dlc in DLCConfigs.allDlcConfigs ) {
				foreach ( Reward reward in dlc.rewards ) {
					if ( reward.rewardId == id ) {
						return true;
					}
				}
			}
		}
		return false;
	}

	/*
	 * Valid inputs in DLC config
	 */
	public bool CheckValidity () {
		// The checks run section by section (items, rewards, jobs, conflicts, shops, boyfriends,
		// packages) and return false at the first failure; only some failures are logged. Empty
		// lists pass.
		Log.Debug ("DLC Config: check Items");
		
		foreach ( Item item in items ) {
			if ( item.itemId == invalidCode ) {
				return false;
			}
			// A missing name was stored as empty and fails here; the subcategory must already
			// exist in ItemSubcategories, since a DLC here cannot add one.
			if ( item.itemName.Equals ( string.Empty ) ) {
				return false;
			}
			if ( ItemSubcategories.getSubcategory ( item.subCategoryId ) == null ) {
				return false;
			}
			if ( item.price == invalidCode ) {
				return false;
			}
			if ( item.gems == invalidCode ) {
				return false;
			}
			if ( item.requiredLevel == invalidCode ) {
				return false;
			}
			if ( item.featureId == invalidCode ) {
				return false;
			}
			// Both values are invalidCode when the charisma pair was missing or malformed.
			if ( item.sexy == invalidCode ) {
				return false;
			}
			if ( item.lively == invalidCode ) {
				return false;
			}
			if ( item.dlcId == invalidCode ) {
				return false;
			}
		}
		
		Log.Debug ("DLC Config: check Rewards");
		foreach ( Reward reward in rewards ) {
			if ( reward.rewardId == invalidCode ) {
				return false;
			}
			if ( reward.remainder == invalidCode ) {
				return false;
			}
			if ( reward.coins == invalidCode ) {
				return false;
			}
			if ( reward.gems == invalidCode ) {
				return false;
			}
			if ( reward.exp == invalidCode ) {
				return false;
			}
			if ( reward.energy == invalidCode ) {
				return false;
			}
			// An empty string skips the check; "3,8" resolves 3 and 8 one by one, while "3,,8"
			// parses its empty token to invalidCode and fails.
			if ( !reward.itemIds.Equals (string.Empty) ) {
				string[] items_ = reward.itemIds.Split(',');
				foreach ( string itemId in items_ ) {
					if ( !IsValidItemId ( TryToParse(itemId) ) ) {
						return false;
					}
				}
			}
		}
		
		Log.Debug ("DLC Config: check Jobs");
		foreach ( Job job in jobs ) {
			if ( job.sortOrder == invalidCode ) {
				return false;
			}
			if ( job.levelRequired == invalidCode ) {
				return false;
			}
			if ( job.expireTime == invalidCode ) {
				return false;
			}
			if ( job.visibleForSkill.Equals (string.Empty) ) {
				return false;
			}
			if ( job.timeRequired == invalidCode ) {
				return false;
			}
			if ( job.timeLeft == invalidCode ) {
				return false;
			}
			if ( job.gemsToFinish == invalidCode ) {
				return false;
			}
			// The reward must resolve in the global rewards, this config or any loaded config.
			if ( !IsValidRewardId ( job.rewardId ) ) {
				return false;
			}
			if ( job.activityId == invalidCode ) {
				return false;
			}
		}
		
		Log.Debug ("DLC Config: check ItemConflicts");
		foreach ( ItemConflictDB itemConflictDB in itemConflictDBs ) {
			//attacker, defender, conflictType
			if ( itemConflictDB.action.Equals(ItemConflicts.ConflictAction.NULL) || itemConflictDB.conflictType.Equals(ItemConflicts.ConflictType.NULL) ) {
				return false;
			}
			// By conflictType, S2S needs both ids to be subcategories, S2I the first a subcategory
			// and the second an item, I2S the reverse, and I2I both items; other non-NULL types
			// pass without lookups.
			if ( itemConflictDB.conflictType.Equals(ItemConflicts.ConflictType.S2S) ) {
				if ( ItemSubcategories.getSubcategory(itemConflictDB.attacker) == null || ItemSubcategories.getSubcategory(itemConflictDB.defenser) == null ) {
					Log.Debug ("DLC Config subcat/subcat id is null: " + itemConflictDB.attacker + " " + itemConflictDB.defenser);
					return false;
				}
			}
			if ( itemConflictDB.conflictType.Equals(ItemConflicts.ConflictType.S2I) ) {
				if ( ItemSubcategories.getSubcategory(itemConflictDB.attacker) == null || !IsValidItemId(itemConflictDB.defenser) ) {
					Log.Debug ("DLC Config subcat/itemId id is null: " + itemConflictDB.attacker + " " + itemConflictDB.defenser);
					return false;
				}
			}
			if ( itemConflictDB.conflictType.Equals(ItemConflicts.ConflictType.I2S) ) {
				if ( !IsValidItemId(itemConflictDB.attacker) || ItemSubcategories.getSubcategory(itemConflictDB.defenser) == null ) {
					Log.Debug ("DLC Config item/subcat id is null: " + itemConflictDB.attacker + " " + itemConflictDB.defenser);
					return false;
				}
			}
			if ( itemConflictDB.conflictType.Equals(ItemConflicts.ConflictType.I2I) ) {
				if ( !IsValidItemId(itemConflictDB.attacker) || !IsValidItemId(itemConflictDB.defenser) ) {
					Log.Debug ("DLC Config item id is null: " + itemConflictDB.attacker + " " + itemConflictDB.defenser);
					return false;
				}
			}
		}
		
		Log.Debug ("DLC Config: check Shops");
		foreach ( Shop shop in shops ) {
			if ( shop.shopId == invalidCode ) {
				return false;
			}
			// Every listed id must resolve through IsValidItemId.
			if ( shop.itemIds.Count > 0 ) {
				foreach ( int itemId in shop.itemIds ) {
					if ( !IsValidItemId ( itemId ) ) {
						Log.Debug ("DLC Config: shop's itemId is null: " + itemId);
						return false;
					}
				}
			}
		}
		
		Log.Debug ("DLC Config: check Boyfriends");
		foreach ( Boyfriend boyfriend in boyfriends ) {
			if ( boyfriend.boyfriendId == invalidCode ) {
				return false;
			}
			if ( boyfriend.boyfriendName.Equals ( string.Empty ) ) {
				return false;
			}
			if ( boyfriend.flirtExp == invalidCode ) {
				return false;
			}
			if ( boyfriend.maxFlirtExp == invalidCode ) {
				return false;
			}
			if ( boyfriend.charismaRequired == invalidCode ) {
				return false;
			}
			if ( boyfriend.rewardTimer == invalidCode ) {
				return false;
			}
			if ( boyfriend.meshName.Equals ( string.Empty ) ) {
				return false;
			}
			if ( boyfriend.dlcId == invalidCode ) {
				return false;
			}
			// Exactly three entries are required here and in flirtRepeat, instantGiftCost,
			// rewardIds and rewardClaimed, and at least one location; since unparsable tokens were
			// dropped, "1,x,3" yields two entries and fails.
			if ( boyfriend.flirtCost.Count != 3 ) {
				return false;
			}
			if ( boyfriend.flirtRepeat.Count != 3 ) {
				return false;
			}
			if ( boyfriend.instantGiftCost.Count != 3 ) {
				return false;
			}
			if ( boyfriend.location.Count <= 0 ) {
				return false;
			}
			if ( boyfriend.rewardIds.Count != 3 ) {
				return false;
			}
			if ( boyfriend.rewardIds.Count > 0 ) {
				foreach ( int rewardId in boyfriend.rewardIds ) {
					if ( !IsValidRewardId ( rewardId ) ) {
						Log.Debug ("DLC Config boyfriend's reward is null: "+rewardId);
						return false;
					}
				}
			}
			if ( boyfriend.rewardClaimed.Count != 3 ) {
				return false;
			}
		}
		
		Log.Debug ("DLC Config Check Packages");
		// Every package needs a parsed id and dlcId and non-empty platform, hash and url.
		foreach ( DLCPackage package in packages ) {
			if ( package.packageId == invalidCode ) {
				return false;
			}
			if ( package.platform.Equals ( string.Empty ) ) {
				return false;
			}
			if ( package.hashValue.Equals ( string.Empty ) ) {
				return false;
			}
			if ( package.url.Equals ( string.Empty ) ) {
				return false;
			}
			if ( package.dlcId == invalidCode ) {
				return false;
			}
		}
		return true;
	}
	
	public void CommitAppUpdate () {
		string sql_filename = "dlc_queryfile_"+dlcId;
		// For dlcId 7 the asset path is "DLC Query/dlc_queryfile_7"; when no such TextAsset
		// exists, the load returns null and nothing runs, leaving the version unchanged.
		TextAsset sql_file = Resources.Load ("DLC Query/"+sql_filename) as TextAsset;
		if ( sql_file != null ) {
			string value = sql_file.text;
			Log.Debug("what have i loaded?" + value);
			
			// Every ';' ends a statement, and each piece between them is run as one statement.
			string[] queries = value.Split(';');
			if ( queries != null && queries.Length > 0 ) {
				bool execOK = false;
				SQLiteQuery selectQuery = null;
				try {
					// The explicit transaction makes the script apply as a whole or not at all;
					// each statement is stepped once and released before the next is built.
					selectQuery = new SQLiteQuery(DatabaseManager.SharedManager.db, "BEGIN TRANSACTION");
					selectQuery.Step();
					selectQuery.Release();
					// Clearing the reference after each release keeps the catch block from
					// releasing the same statement a second time.
					selectQuery = null;
					foreach ( string query in queries ) {
						Log.Debug ( "DLC queries: " + query );
						// Newlines are replaced by spaces, so a line break between two tokens still
						// separates them.
						selectQuery = new SQLiteQuery(DatabaseManager.SharedManager.db, query.Replace("\n", " "));
						selectQuery.Step();
						selectQuery.Release();
						selectQuery = null;
					}
					selectQuery = new SQLiteQuery(DatabaseManager.SharedManager.db, "COMMIT");
					selectQuery.Step();
					selectQuery.Release();
					// The flag is set only after COMMIT succeeds.
					execOK = true;
				} catch {
					// Any exception from BEGIN, a statement or COMMIT lands here; ROLLBACK undoes
					// everything since BEGIN, the exception is not rethrown, and the DLC version
					// is not updated.
					execOK = false;
					Log.Debug ("ROLLLLLBACK");
					// The statement that failed is released before the rollback.
					if ( selectQuery != null ) selectQuery.Release();
					selectQuery = new SQLiteQuery(DatabaseManager.SharedManager.db, "ROLLBACK");
					selectQuery.Step();
					selectQuery.Release();
				}
				
				// Only a committed script records dlcId as both current and apparent version,
				// saves the player and logs a DLC_State event.
				if ( execOK ) {
					string committingText = Language.Get("dlc_committing");
					Globals.currentDLCVersion = dlcId;
					Globals.apparentDLCVersion = dlcId;
					Globals.mainPlayer.Save ();
					Log.Warning ("AFTER APP UPDATE, NOW DLC IS : " + dlcId );

					Hashtable logData = new Hashtable();
					logData["Success"] = "New_"+dlcId;
					EvsarixManager.SharedManager.LogFlurryEventWithParams (EvsarixManager.FlurryEvent.DLC_State, logData);
				}
			}
		}
	}
	
	/// <summary>
	/// Collections are merged in a fixed order, items first, so that the shop step can resolve DLC
	/// items added earlier in the same call. An existing entry with the same key is removed and the
	/// new one appended, so replaced entries move to the end of their list; each collection is
	/// saved right after its loop.
	/// </summary>
	public void Commit () {
		if ( items != null ) {
			Log.Debug ("DLCConfig - Commit: Start Save Items");
			foreach ( Item item in items ) {
				Item oldItem = Items.getItem( item.itemId );
				if ( oldItem != null ) {
					Items.allItems.Remove ( oldItem );
					Items.allItems.Add ( item );
				} else {
					Items.allItems.Add ( item );
				}
			}
			Items.Save ();
			Log.Debug ("DLCConfig - Commit: Saved Items");
		}
		
		if ( rewards != null ) {
			Log.Debug ("DLCConfig - Commit: Start Save Rewards");
			foreach ( Reward reward in rewards ) {
				Reward oldReward = Rewards.getReward( reward.rewardId );
				if ( oldReward != null ) {
					Rewards.rewardsList.Remove ( oldReward );
					Rewards.rewardsList.Add ( reward );
				} else {
					Rewards.rewardsList.Add ( reward );
				}
			}
			Rewards.Save ();
			Log.Debug ("DLCConfig - Commit: Saved Rewards");
		}
		
		if ( jobs != null ) {
			Log.Debug ("DLCConfig - Commit: Start Save Jobs");
			foreach ( Job job in jobs ) {
				Job oldJob = Jobs.getJob ( job.activityId );
				if ( oldJob != null ) {
					Jobs.jobsList.Remove ( oldJob );
					Jobs.jobsList.Add ( job );
				} else {
					Jobs.jobsList.Add ( job );
				}
			}
			Jobs.Save ();
			Log.Debug ("DLCConfig - Commit: Saved Jobs");
		}
		
		if ( itemConflictDBs != null ) {
			Log.Debug ("DLCConfig - Commit: Start Save ItemConfict");
			foreach ( ItemConflictDB itemConflictDB in itemConflictDBs ) {
				// Conflicts count as the same entry only when both ids and the conflict type
				// match.
				ItemConflictDB oldItemConflictDB = ItemConflicts.getConflictDB ( itemConflictDB.attacker, itemConflictDB.defenser, itemConflictDB.conflictType );
				if ( oldItemConflictDB != null ) {
					ItemConflicts.allConflictDBs.Remove ( oldItemConflictDB );
					ItemConflicts.allConflictDBs.Add ( itemConflictDB );
				} else {
					ItemConflicts.allConflictDBs.Add ( itemConflictDB );
				}
			}
			ItemConflicts.Save ();
			// Runs after the list has been updated and saved, so it sees the committed entries.
			ItemConflicts.GenerateConflictsByDB ();
			Log.Debug ("DLCConfig - Commit: Saved ItemConficts");
		}
		
		if ( shops != null ) {
			Log.Debug ("DLCConfig - Commit: Start Save Shops");
			foreach ( Shop shop in shops ) {
				// The item list is rebuilt from itemIds through Items.getItem, which already sees
				// the items committed above.
				shop.items = new List<Item>();
				foreach ( int itemId in shop.itemIds ) {
					shop.items.Add ( Items.getItem(itemId) );
				}
				Shop oldShop = Shops.GetShopById ( shop.shopId );
				if ( oldShop != null ) {
					// Server data carries only the id and items, so a replaced shop keeps the old
					// shop's name, music, icon and hidden subcategories, while a new one gets
					// empty strings for the last three.
					shop.shopName = oldShop.shopName;
					shop.bgmFilename = oldShop.bgmFilename;
					shop.iconName = oldShop.iconName;
					shop.hideSubcats = oldShop.hideSubcats;
					Shops.shopsList.Remove ( oldShop );
					Shops.shopsList.Add ( shop );
				} else {
					shop.bgmFilename = string.Empty;
					shop.iconName = string.Empty;
					shop.hideSubcats = string.Empty;
					Shops.shopsList.Add ( shop );
				}
			}
			Shops.Save ();
			Log.Debug ("DLCConfig - Commit: Saved Shops");
		}
		
		if ( boyfriends != null ) {
			Log.Debug ("DLCConfig - Commit: Start Save Boyfriends");
			foreach ( Boyfriend boyfriend in boyfriends ) {
				Boyfriend oldBoyfriend = Boyfriends.GetBoyfriend ( boyfriend.boyfriendId );
				if ( oldBoyfriend != null ) {
					Boyfriends.boyfriendsList.Remove ( oldBoyfriend );
					Boyfriends.boyfriendsList.Add (	boyfriend );
				} else {
					Boyfriends.boyfriendsList.Add ( boyfriend );
				}
			}
			Boyfriends.Save ();
			Log.Debug ("DLCConfig - Commit: Saved Boyfriends");
		}
		
		// These steps run after all collections are saved, whether or not any list had entries.
		Globals.currentDLCVersion = dlcId;
		Globals.apparentDLCVersion = dlcId;
		Globals.mainPlayer.Save ();
		Log.Warning ("NOW DLC IS : " + dlcId );

		Hashtable logData = new Hashtable();
		logData["Success"] = "New_"+dlcId;
		EvsarixManager.SharedManager.LogFlurryEventWithParams (EvsarixManager.FlurryEvent.DLC_State, logData);
	}

	/// <summary>
	/// A null value, such as a missing key, gives invalidCode; anything else is parsed from its
	/// ToString text.
	/// </summary>
	int TryToParse ( object v ) {
		if ( v != null ) {
			return TryToParse ( v.ToString () );
		}
		return invalidCode;
	}
	
	/// <summary>
	/// int.TryParse accepts surrounding whitespace: "42" and " 42 " give 42, while "", "4.2" and an
	/// out-of-range "3000000000" give invalidCode.
	/// </summary>
	int TryToParse ( string v ) {
		int value = 0;
		if ( int.TryParse( v, out value ) ) {
			return value;
		} else {
			return invalidCode;
		}
	}
	
}
