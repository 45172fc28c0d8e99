using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Kept across scenes: finds the downloadable content the server offers, asks the player, downloads
/// its bundles and applies it. The bounds (isBoundedByLevel, toDlcId) limit which configs apply.
/// </summary>
public class DownloadManager : MonoBehaviour, DLCAskPopupCallbackInterface
{
	public bool haveDLC;
	public bool isDownloading;
	/// <summary>
	/// Percent of the running download.
	/// </summary>
	public int progress;
	public static DownloadManager SharedManager { get; set; }

	bool askedBoundedByLevel;
	int askedToDlcId;

	void Awake()
	{
		SharedManager = this;
		DontDestroyOnLoad(gameObject);
	}

	public void AskForDLCProgress(bool isBoundedByLevel, int toDlcId, int maxSize)
	{
		PopupManager.ShowDLCBetweenPopup(null, isBoundedByLevel, toDlcId, maxSize, true);
	}

	public void AskForDLCUpgrade(bool isBoundedByLevel, int toDlcId, int maxSize, int pType, bool canCancelQuit)
	{
		askedBoundedByLevel = isBoundedByLevel;
		askedToDlcId = toDlcId;
		PopupManager.ShowDLCAskPopup(this, canCancelQuit, pType, true);
	}

	public void AskForDLCUpgrade(bool isBoundedByLevel, int toDlcId, int maxSize)
	{
		AskForDLCUpgrade(isBoundedByLevel, toDlcId, maxSize, 1, true);
	}

	/// <summary>
	/// Keeps the server's configs newer than the current version (stored in the Dlcs table; the
	/// stored ones serve when the server can't be reached) and reports whether one applies.
	/// </summary>
	public IEnumerator CheckDLC(bool isBoundedByLevel, int toDlcId, int maxSize, Action<bool> result)
	{
		yield return StartCoroutine(NetworkManager.SharedManager.ConnectURL(Globals.serverAPIURL + "GetDLCConfigs.php", null));
		Hashtable reply = NetworkManager.SharedManager.NetworkState == NetworkManager.State.Success ? MiniJSON.JsonDecode(NetworkManager.SharedManager.Response) as Hashtable : null;
		if (reply != null && bool.Parse(reply["response"].ToString()))
		{
			foreach (Hashtable h in ((Hashtable)reply["dlcs"]).Values)
			{
				int id = int.Parse(h["dlcId"].ToString());
				if (id <= Globals.currentDLCVersion) continue;
				DLCConfigs.allDlcConfigs.RemoveAll(d => d.dlcId == id);
				DLCConfigs.allDlcConfigs.Add(new DLCConfig { dlcId = id, dlcVersion = h["dlcVersion"].ToString(), dlcLevel = int.Parse(h["dlcLevel"].ToString()), dlcContent = h.toJson() });
			}
			DLCConfigs.Save();
			DLCConfigs.Load();
		}
		haveDLC = Applicable(isBoundedByLevel, toDlcId).Count > 0;
		result(haveDLC);
	}

	/// <summary>
	/// The configs not applied yet, within the bounds, in id order.
	/// </summary>
	List<DLCConfig> Applicable(bool isBoundedByLevel, int toDlcId)
	{
		List<DLCConfig> list = DLCConfigs.allDlcConfigs.FindAll(c => c.dlcId > Globals.currentDLCVersion
			&& (!isBoundedByLevel || c.dlcLevel <= Globals.mainPlayer.Level) && (toDlcId == -1 || c.dlcId <= toDlcId));
		list.Sort((x, y) => x.dlcId.CompareTo(y.dlcId));
		return list;
	}

	public void OnDLCAskPopupYes()
	{
		if (!isDownloading) StartCoroutine(Download());
	}

	public void OnDLCAskPopupNo()
	{
	}

	/// <summary>
	/// Each applicable config is checked, its bundles fetched, then applied; the first failure
	/// stops, leaving the version as it is.
	/// </summary>
	IEnumerator Download()
	{
		isDownloading = true;
		progress = 0;
		yield return StartCoroutine(CheckDLC(askedBoundedByLevel, askedToDlcId, 0, delegate(bool has) {}));
		List<DLCConfig> configs = Applicable(askedBoundedByLevel, askedToDlcId);
		bool ok = true;
		for (int i = 0; i < configs.Count && ok; i++)
		{
			DLCConfig c = configs[i];
			// A copy is converted for the check and the bundles, as ExecuteDLC converts the kept one.
			DLCConfig copy = new DLCConfig(c.dlcId, c.dlcVersion, c.itemsHT, c.rewardsHT, c.jobsHT, c.itemConflictsHT, c.shopsHT, c.boyfriendsHT, c.packagesHT);
			copy.ConvertToListInside();
			ok = copy.CheckValidity();
			List<string> hashes = new List<string>();
			List<string> urls = new List<string>();
			foreach (Item item in copy.items)
			{
				hashes.AddRange(item.md5Hashs);
				urls.AddRange(item.bundleUrls);
			}
			foreach (Boyfriend b in copy.boyfriends)
			{
				if (b.bundleUrl == null) continue;
				hashes.Add(b.md5Hash);
				urls.Add(b.bundleUrl);
			}
			foreach (DLCPackage p in copy.packages)
			{
				hashes.Add(p.hashValue);
				urls.Add(p.url);
			}
			for (int j = 0; j < urls.Count && ok; j++)
			{
				AssetBundleDownloader downloader = gameObject.AddComponent<AssetBundleDownloader>();
				// Its Start sets the storage path.
				yield return null;
				downloader.StartDownload(hashes[j], urls[j]);
				yield return StartCoroutine(downloader.WaitForResult(delegate(bool success) { ok = success; }));
				Destroy(downloader);
				progress = (100 * i + 100 * (j + 1) / urls.Count) / configs.Count;
			}
			if (!ok) break;
			DLCConfigs.ExecuteDLC(c.dlcId);
			// An app update whose script failed leaves the version as it was.
			ok = Globals.currentDLCVersion == c.dlcId;
		}
		isDownloading = false;
		if (ok)
			PopupManager.ShowDLCCompletePopup(null, true);
		else
			PopupManager.ShowInformationPopup(Language.Get("dlc_failed"), true);
	}
}
