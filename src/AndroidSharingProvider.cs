/*
 * Shares on Android. Only the image overload does any work: a coroutine loads the image bytes from
 * disk or through a WWW request, passes them with the message to the native share call, and
 * reports the result through the callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AndroidSharingProvider : ISharingProvider 
{
	public void Init()
	{

	}

	public void OnApplicationPause(bool isPaused)
	{

	}

	public void Share(string message, Action<bool> callback)
	{

	}

	public void Share(string message, string imageLocation, Action<bool> callback)
	{
		// The coroutine runs on the GameController singleton, so that instance must exist and be
		// active for the share to finish.
		GameController.Instance.StartCoroutine(ShareImage(message, imageLocation, callback));
	}

	private IEnumerator ShareImage(string message, string imageLocation, Action<bool> callback)
	{
		Debug.Log("Sharing image " + imageLocation + " with message " + message);

		byte[] bytes;

		// A path that exists on disk is read synchronously; anything else is treated as a URL and
		// downloaded.
		if (System.IO.File.Exists(imageLocation))
		{
			Debug.Log(imageLocation + " is a file on disk - loading");
			bytes = System.IO.File.ReadAllBytes(imageLocation);
		}
		else
		{
			var www = new WWW(imageLocation);
			yield return www;
			if (!string.IsNullOrEmpty(www.error))
			{
				Debug.LogError("Could not load " + imageLocation + ": " + www.error);
				if (callback != null) callback(false);
				yield break;
			}
			Debug.Log("Loaded " + www.bytesDownloaded);
			bytes = www.bytes;
		}

		StuckPixel.SPAndroidShare.ShareByteArray(bytes, "Astro Attack", message, false, false);

		// True here means the bytes were handed to the share call, not that the user completed the
		// share.
		if (callback != null) callback(true);
	}
}
