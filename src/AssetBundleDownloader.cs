/*
 * Downloads one asset bundle from a URL with Unity's WWW, checks the MD5 of the downloaded bytes
 * against the expected hash, and writes the bytes under Application.persistentDataPath as the main
 * asset's name plus ".dlc". StartDownload sets state to DOWNLOADING and starts the DownloadBundle
 * coroutine. A download error or a hash mismatch passes control to retry, which either starts a
 * fresh coroutine or sets state to FAILED. The registered listener is invoked when state reaches
 * SUCCESS or FAILED, and WaitForResult lets another coroutine wait for the same outcome.
 */
using System;
using System.IO;
using UnityEngine;
using System.Collections;

public class AssetBundleDownloader :MonoBehaviour {

	public enum STATE {
		DOWNLOADING,
		SUCCESS,
		FAILED,
	}

    private const int maxRetry = 3;
	private String bundleURL;
	private String bundleStoragePath;
	private int numOfRetry;
	private WWW www;
	private String origMD5Hash;
    private bool isFinished;
    private bool isStarted;
    private bool hasError;

	private int timeoutInterval;
	private float currentTime;

    private DownloadCompleteListener listener;

    public STATE state;

    void Start ()
    {
        isFinished = false;
        isStarted = false;
        hasError = false;
        // The storage folder is set here rather than at download time, so Start must have run
        // before a download completes for the file to be written inside persistentDataPath.
        bundleStoragePath = Application.persistentDataPath + Path.DirectorySeparatorChar;
    }

    void Update () {
		if (!isFinished && isStarted && !www.isDone) {
		}
	}

	public void StartDownload(String MD5Hash, String bundleURL){
		this.bundleURL = bundleURL;
		origMD5Hash = MD5Hash;
		state = STATE.DOWNLOADING;
        StartCoroutine (DownloadBundle ());
    }

    public void RegisterCompleteListener(DownloadCompleteListener listener)
    {
        this.listener = listener;
    }

    /// <summary>
    /// Polls state once per frame and reports true only for SUCCESS, so a FAILED download reports
    /// false; it does not return while state stays DOWNLOADING.
    /// </summary>
    public IEnumerator WaitForResult(Action<bool> isSuccess) {
		while (state.Equals(STATE.DOWNLOADING)) {
			yield return null;
		}

		isSuccess (state.Equals (STATE.SUCCESS));
    }

    IEnumerator DownloadBundle(){
        isStarted = true;
		www = new WWW(bundleURL);

		// Yielding the WWW object suspends this coroutine until the request has finished, whether
		// it succeeded or failed.
		yield return www;

        isFinished = true;

        if (www.error != null)
        {
            Log.Error("There is some error occurs when downloading the asset bundle file");
            retry();
            yield break;
        }

        Log.Debug("Now Download Bundle From Path: " + bundleURL);

		AssetBundle bundle = www.assetBundle;
		UnityEngine.Object o = bundle.mainAsset;

		String md5Hash = MD5Hash.get(www.bytes);
		Log.Debug("Download md5 hash code: " + md5Hash);

		if (md5Hash.Equals (origMD5Hash)) {
			Log.Debug ("Data Path:" + bundleStoragePath + o.name + ".dlc");
			// The file name comes from the bundle's main asset, so two bundles whose main assets
			// share a name write to the same .dlc file, and the later one overwrites the earlier.
			File.WriteAllBytes (bundleStoragePath + o.name + ".dlc", www.bytes);
			Log.Debug ("Download Complete");
			state = STATE.SUCCESS;
            
            if(listener != null)
            {
                Log.Debug("Listener is not null");
                listener.Invoke();
            }

		} else {
            Log.Debug("The downloaded bundle MD5 Hash is not equal!");
            Log.Debug("Check the bundle corrupted or not!");
            // Passing false frees the bundle but keeps objects already loaded from it, such as o,
            // before the next attempt loads the bundle again.
            bundle.Unload(false);
            retry();
            yield break;
        }
        bundle.Unload(false);
		www.Dispose();
        hasError = false;
    }

    private void retry()
    {
        // numOfRetry starts at zero and is not reset here, so with maxRetry 3 there are four
        // failed attempts before FAILED: three retries raise it to 1, 2 and 3, and on the fourth
        // failure the check 3 < 3 is false.
        if (numOfRetry < maxRetry)
        {
            hasError = true;
            numOfRetry++;
            Log.Debug("Retry times: " + numOfRetry + " download now!");
            // The old request is disposed before the new coroutine replaces www with a fresh one.
            www.Dispose();

            isStarted = false;
            isFinished = false;

            StartCoroutine (DownloadBundle ());
        }
        else
        {
			Log.Debug ("Seems there are some network issues. Retries 5 times still failed download");
			state = STATE.FAILED;
			www.Dispose();

            if(listener != null)
            {
                Log.Debug("Listener is not null");
                listener.Invoke();
            }
        }
    }
}
