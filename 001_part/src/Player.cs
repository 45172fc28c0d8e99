using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Player
{
	public Player(int pPlayerId, string pGameId, string pName, int pBoyfriendId, string pPurchasedItems, string pWearingItems, string pProfilePicURL, Skill pSkill, int pTitleSkill) { }
	public SocialElement facebookElement;
	public SocialElement googlePlusElement;
	public List<Item> owningItems;
	public int playerId;
	public SocialElement twitterElement;
	public List<Item> wearingItems;
	public int CurrentBoyfriendId { get; set; }
	public int Exp { get; set; }
	public int EyeShadowAlpha { get; set; }
	public string GameId { get; set; }
	public int Level { get; set; }
	public string Name { get; set; }
	public int PlayerDLCVersion { get; set; }
	public string ProfilePicURL { get; set; }
	public int RougeAlpha { get; set; }
	public int TitleSkill { get; set; }
	public void GainCoins(int amount) { throw new System.NotImplementedException(); }
	public void GainEnergy(int amount) { throw new System.NotImplementedException(); }
	public void GainExp(int amount) { throw new System.NotImplementedException(); }
	public void GainGems(int amount) { throw new System.NotImplementedException(); }
	public void Save() { throw new System.NotImplementedException(); }
	public int getLevelByExp(int exp) { throw new System.NotImplementedException(); }
	public Skill getSkill() { throw new System.NotImplementedException(); }
	public bool isWearingItem(Item i) { throw new System.NotImplementedException(); }
	public void setSkill(Skill s) { throw new System.NotImplementedException(); }
	public void wearItem(Item i) { throw new System.NotImplementedException(); }
	public Item wearingItemOfSubcategory(ItemSubcategory subcat) { throw new System.NotImplementedException(); }
}
