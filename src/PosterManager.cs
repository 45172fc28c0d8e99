/*
 * Shows up to three weighted, date-limited posters on billboards and handles clicks on them. While
 * downloadedPosters is false, Start fetches the poster list from the server, saves each image to a
 * file and saves the list before loading; otherwise it only loads. LoadPosters picks one poster
 * per location, checks its DLC needs, then loads its image from disk into the matching UITexture.
 * Clicks follow the poster's redirect, or open a default shop when the slot is empty.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System;
using System.Collections.Generic;

public class PosterManager : MonoBehaviour {
	
	/// <summary>
	/// Both are static, so they outlive scene reloads. Once downloadedPosters is set, later starts
	/// skip the server fetch.
	/// </summary>
	public static bool downloadedPosters = false;
	public static bool[] posterClicked = new bool[3] {false,false,false};

	// Use this for initialization
	void Start () {
		//Check the download posters list first
		if(!downloadedPosters){
			Log.Debug("Start Download Posters");
			StartCoroutine(ReallyStart());
		}else{
			Log.Debug ("Start Alternate Posters");
			StartCoroutine(AlternateStart ());
		}
	}
	
	IEnumerator AlternateStart(){
		yield return StartCoroutine(LoadPosters());
		downloadedPosters = true;
	}
	
	IEnumerator ReallyStart(){
		//First get it form online
		yield return StartCoroutine(GetPosterFromServer());
		
		//Second go load it from the files
		yield return StartCoroutine(LoadPosters());
		downloadedPosters = true;
	}
	
	public IEnumerator GetPosterFromServer(){
		string url = Globals.serverAPIURL + "GetPosters.php";
		
		yield return StartCoroutine(NetworkManager.SharedManager.ConnectURL(url, null));
		string response = NetworkManager.SharedManager.Response;
		NetworkManager.State state = NetworkManager.SharedManager.NetworkState;

		if (state.Equals (NetworkManager.State.Success) && response != null && !response.Equals (string.Empty)) {
			// The decoded object's values are read by position: the first must be a status table
			// with a response field, and the second the table of posters.
			ArrayList resultObject = new ArrayList(((Hashtable)MiniJSON.JsonDecode(response)).Values);
			if(bool.Parse(((Hashtable)resultObject[0])["response"].ToString())){
				if(resultObject[1] != null){
					ArrayList posterList = new ArrayList(((Hashtable)resultObject[1]).Values);
					List<Poster> list = new List<Poster>();
					
					for(int i = 0; i < posterList.Count; i ++){
						Hashtable posterHT = (Hashtable)posterList[i];
						
						// Missing optional fields fall back to an empty redirect, reward id -1, an
						// empty URL and dlc id 0. Backslashes are stripped from the URL.
						Poster newPoster = new Poster(
																					
							int.Parse(posterHT["posterId"].ToString()),
							posterHT["posterPeriod"].ToString(),
							int.Parse(posterHT["posterProbability"].ToString()),
							posterHT["posterRedirectScene"] != null ? posterHT["posterRedirectScene"].ToString() : string.Empty,
							posterHT["rewardId"] != null ? int.Parse(posterHT["rewardId"].ToString()) : -1,
							posterHT["posterURL"] != null ? posterHT["posterURL"].ToString().Replace("\\",string.Empty) : String.Empty,
							int.Parse(posterHT["posterLocation"].ToString()),
							posterHT["dlcId"] != null ? int.Parse(posterHT["dlcId"].ToString()) : 0
							
						);
						
						list.Add(newPoster);
						
						//Download the image from server
						WWW imagewww = new WWW(newPoster.posterURL);
						// Images download one after another. A failed download is only logged, and
						// the poster still stays in the list.
						yield return imagewww;
						
						if (imagewww.error != null){
							Log.Debug ("Poster Cannot open the file with posterId: " + newPoster.posterId);
						}
						else if(imagewww.bytes != null){
							File.WriteAllBytes(getPosterPath(newPoster.posterId),imagewww.bytes);
						}else{
							Log.Debug ("Poster Cannot fetch the poster texture from file with posterId: " + newPoster.posterId);
						}
		
						imagewww.Dispose();
						imagewww=null;
					}
		
					// The stored list is replaced only when the server reports success with poster
					// data; otherwise the earlier list stays.
					Posters.postersList = list;
					Posters.Save();
				}
			}
		}
	}
	
	public string getPosterDirectory(){
		return Application.persistentDataPath + Path.DirectorySeparatorChar + "poster" + Path.DirectorySeparatorChar;
	}
	
	/// <summary>
	/// Images sit directly under persistentDataPath, named by id; for example, poster 12 is stored
	/// as 12.png.
	/// </summary>
	public string getPosterPath(int id){
		return Application.persistentDataPath + Path.DirectorySeparatorChar + id + ".png";
	}
	
	/// <summary>
	/// Weighted pick: each eligible poster is added probability times. Posters A with 3 and B with
	/// 1 give four entries, so A wins 3 times in 4; a probability of 0 or less never wins. Eligible
	/// means a matching location, a dlcId not above the current DLC version, and a period whose
	/// window contains the current UTC time.
	/// </summary>
	public Poster getOnePosterOfLocation(int loc){
	
		List<Poster> candidates = new List<Poster>();
		
		Log.Debug ("Num of posters: " + Posters.postersList.Count);
		
		foreach(Poster p in Posters.postersList){
			
			if(p.posterLocation == loc && p.dlcId <= Globals.currentDLCVersion){
				
				if(p.period == null || p.period.Equals(string.Empty)) continue;
				
				string[] dates = p.period.Split('|');
				
				// The period must split into exactly two parts on '|'; an unparseable date makes
				// DateTime.Parse throw.
				if(dates.Length != 2) continue;
				
				Log.Debug("Check period");
				
				DateTime currentTime = DateTime.UtcNow;
				
				DateTime start = DateTime.Parse(dates[0]);
				// The start is moved to the beginning of its day and the end to 23:59:59 of its day,
				// so a poster shows from its start day through its end day, compared against UTC.
				start = new DateTime(start.Year,start.Month,start.Day,0,0,0);
				
				DateTime end = DateTime.Parse(dates[1]);
				end = new DateTime(end.Year,end.Month,end.Day,23,59,59);

				Log.Debug("Posters location: " + loc);
				Log.Debug ("Posters start time: " + start.ToString());
				Log.Debug ("Posters end Time: " + end.ToString());
				Log.Debug ("Current time: " + currentTime.ToString());
				
				// The current time must be strictly after the start and at or before the end.
				if((currentTime - start).TotalSeconds > 0){
					if((end - currentTime).TotalSeconds >= 0){
						for(int i = 0 ; i < p.probability ; i++){
							candidates.Add(p);
						}
					}
				}				
			}
		}
		
		if(candidates.Count > 0){
			Log.Debug ("Have Posters");
			return candidates[UnityEngine.Random.Range(0,candidates.Count)];
		}
		else{
			Log.Debug ("NO Posters");
			return null;
		}
	}
	
	public GameObject[] posterLocations = new GameObject[3];
	public UITexture[] sprite = new UITexture[3];
	private Poster[] targetPoster = new Poster[3];
	private bool isCheckingDLC;
	
	/// <summary>
	/// Hides all three textures, then fills slot i with a poster for location i+1. Shop redirects
	/// and plain redirects are shown when dlcId is within the current version. dlc redirects are
	/// shown only when a download is running or CheckDLC reports true, and never when there is no
	/// DownloadManager.
	/// </summary>
	public IEnumerator LoadPosters(){
		
		//Reset All the Billboards
		for(int i = 0; i < 3 ; i++) sprite[i].gameObject.SetActive(false);
		
		for(int i = 0; i < 3 ; i++)
		{
			targetPoster[i] = getOnePosterOfLocation(i+1);
			if(targetPoster[i] != null)
			{
				Poster p = targetPoster[i];
				
				bool canShowPoster = false;
				
				if(p.redirectScene.Trim().StartsWith("Shop")){
					
					canShowPoster = p.dlcId <= Globals.currentDLCVersion;
					
				}else if(p.redirectScene.Trim().StartsWith("dlc")){
					
					DownloadManager dlm = DownloadManager.SharedManager;
					if(dlm != null){
						if(dlm.isDownloading){
							canShowPoster = true;
						}else{
							bool hasDLC = false;
							yield return StartCoroutine(
								dlm.CheckDLC(
									true,
									-1,
									0,
									delegate(bool result) {
										hasDLC = result;
									}
								)
							);
							
							if(hasDLC)	canShowPoster	=	true;
						}
					}
				}else{
					
					canShowPoster = p.dlcId <= Globals.currentDLCVersion;
					
				}
				
				if(canShowPoster){	
				
					// LoadImage writes into slot posterLocation-1, which equals i because the
					// poster was picked for location i+1.
					yield return StartCoroutine(LoadImage(p));
			
					sprite[i].gameObject.SetActive(true);
					posterLocations[i].SetActive(true);
				
					Transform demo = posterLocations[i].transform.FindChild("Panel/DemoObject");
					if(demo != null) demo.gameObject.SetActive(false);
				}
			}
		}
	}
	
	public IEnumerator LoadImage(Poster p){
	
		WWW loader = new WWW("file://" + getPosterPath(p.posterId));
        
		yield return loader;
		
		if (loader.error != null){
			Log.Debug ("Poster Cannot fetch open the image from file with posterId: " + p.posterId);
		}
		else if (loader.texture != null){
                
			Texture2D texture = loader.texture;
                
			Shader shader = Shader.Find("Unlit/Texture");
			if (shader != null){
                    
				Material material = new Material(shader);
				material.mainTexture = texture;
                    
       			sprite[p.posterLocation-1].material = material;
				sprite[p.posterLocation-1].color = Color.white;
				sprite[p.posterLocation-1].MakePixelPerfect();
			}
					
		}else{
			Log.Debug ("Poster Cannot fetch the poster texture from file with posterId: " + p.posterId);
		}
				
		loader.Dispose();
		loader=null;
	}
		
	public void Billboard1Clicked(){
		BillboardNClicked(0);
	}
	
	public void Billboard2Clicked(){
		BillboardNClicked(1);
	}
	
	public void Billboard3Clicked(){
		BillboardNClicked(2);
	}
	
	/// <summary>
	/// n is 0 to 2. A shown poster acts on every click until posterClicked is set, which happens
	/// only when its reward exists. Because the flag is static, that slot then ignores clicks for
	/// the rest of the session.
	/// </summary>
	public void BillboardNClicked(int n){
		if(targetPoster[n] != null){
			if(!posterClicked[n]){
				if(Rewards.getReward(targetPoster[n].rewardId) != null){
					posterClicked[n] = true;
				}
				BillboardClicked(targetPoster[n]);
			}
		}else{
			HardAction(n);
		}
	}
	
	void HardAction(int n){
		// Slots 0, 1 and 2 open shops 2, 3 and 4.
		switch(n){
			case 0:
				VisitShop.shop = Shops.GetShopById(2);
				SceneManager.SharedManager.LoadScene(Scenes.SHOP, true);
				break;
			case 1:
				VisitShop.shop = Shops.GetShopById(3);
				SceneManager.SharedManager.LoadScene(Scenes.SHOP, true);
				break;
			case 2:
				VisitShop.shop = Shops.GetShopById(4);
				SceneManager.SharedManager.LoadScene(Scenes.SHOP, true);
				break;
		}
	}
	
	public void BillboardClicked(Poster p){
	
		Hashtable options = new Hashtable();
		
		options["Location"] = p.posterLocation;
		
		//Log Flurry
		EvsarixManager.SharedManager.LogFlurryEventWithParams(EvsarixManager.FlurryEvent.Street_Click_Posters,options);
		
		// A poster above the current DLC version ignores the click once the event has been logged.
		if(p.dlcId <= Globals.currentDLCVersion){
			
			// A ShopN redirect drops the first four characters to get N; for example, "Shop7"
			// gives 7. Ids up to 4 open the shop scene, higher ids show a deal popup, and unknown
			// ids log a warning.
			if(p.redirectScene.Trim().StartsWith("Shop")){
				
				//It's a shop
				int shopId = int.Parse(p.redirectScene.Trim().Remove(0,4));

				if(Shops.GetShopById(shopId) != null){
					if(shopId <= 4) { //Normal shop
						VisitShop.shop = Shops.GetShopById(shopId);
						SceneManager.SharedManager.LoadScene(Scenes.SHOP, true);
					}else{
						//Is it is deal shop, show the popup
						PopupManager.ShowDealPopup(Shops.GetShopById(shopId), false);
					}
				}else{
					Log.Warning ("Posters the shop id is not valid!!");
				}
				
			}
			else if(p.redirectScene.Trim().StartsWith("dlc"))
			{
				if(!isCheckingDLC)	StartCoroutine(CheckDLC());
			}
			else if(!p.redirectScene.Trim().Equals(string.Empty)){ //is Not Empty or blank
		
				// The redirect is upper-cased and matched to a Scenes name, for example "closet"
				// to CLOSET; Enum.Parse throws when no name matches.
				Scenes sceneVal = (Scenes)Enum.Parse(typeof(Scenes),p.redirectScene.ToUpperInvariant());
				SceneManager.SharedManager.LoadScene(sceneVal, true);
			}
		}
	}
	
	/// <summary>
	/// isCheckingDLC blocks a second run from repeated clicks until this one ends. While a download
	/// runs, it shows progress; otherwise it runs the check and offers an upgrade if haveDLC is
	/// then true.
	/// </summary>
	IEnumerator CheckDLC(){
		isCheckingDLC = true;
		
		DownloadManager dlm = DownloadManager.SharedManager;
		if(!dlm.isDownloading){
			
			//Check if we can download the DLC first
			bool has = false;
			yield return StartCoroutine(
				dlm.CheckDLC(
					true,
					-1,
					0,
					delegate(bool result) {
						has = result;
					}
				)
			);
			
			if(dlm.haveDLC){
				DownloadManager.SharedManager.AskForDLCUpgrade(true, -1, 0);
			}
		}else{
			DownloadManager.SharedManager.AskForDLCProgress(true, -1, 0);
		}
		
		isCheckingDLC = false;
	}
}
