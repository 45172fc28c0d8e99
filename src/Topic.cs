using System;
using System.Collections.Generic;

public class Topic {
	public int topicId;
	public string topicName;
	public bool isSpecial;
	public string endDate;
	public bool isEnded;
	public int votes;
	public int rank;
	public List<Tier> tiers = new List<Tier>();

	public Topic(bool pIsSpecial) {
		isSpecial = pIsSpecial;
	}

	/// <summary>
	/// Tiers with a positive requirement are vote-count tiers. The rest are rank tiers. Returns the
	/// requirements in ascending order.
	/// </summary>
	public List<int> getCountTiers(){
		List<int> result = new List<int> ();

		foreach (Tier t in tiers) {
			// count tier should be the one which have requirenment attribute more than 0, other is rank
			if (t.requirement > 0) {
				result.Add (t.requirement);
			}
		}

		result.Sort ();

		return result; 
	}

	public Tier getTier(int id){
		return tiers.Find (t =>t.tierId == id);
	}

	public Tier getTierAt(int pos){
		// pos indexes the sorted requirements, so pos 0 is the lowest count tier. The list is
		// rebuilt for each tier checked, and a pos out of range throws.
		return tiers.Find (t =>t.requirement == getCountTiers()[pos]);
	}

	/// <summary>
	/// Determines whether this instance is claimed rank reward.
	/// </summary>
	/// <returns><c>true</c> if this instance is claimed rank reward; otherwise, <c>false</c>.</returns>
	public bool isClaimedRankReward(){
		// True once any rank tier (rank > 0) has been claimed.
		foreach (Tier t in tiers) {
			if (t.rank > 0 && t.claimed) {
				return true;
			}
		}
		return false;
	}

	private void ClaimRewardAtTier(int tier){
		
	}

	public class Tier {
		public int tierId;
		public int requirement;
		public int rank;
		public bool claimed;
		public List<Reward> rewards = new List<Reward>();

		public Tier(){
		}
	}
}
