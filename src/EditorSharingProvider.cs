/*
 * Stands in for sharing in the editor. Both share overloads log the request, show a "Not
 * Supported" dialog and report failure, while init and pause do nothing.
 */
using System;

public class EditorSharingProvider : ISharingProvider
{
	public void Init()
	{

	}

	public void OnApplicationPause(bool isPaused)
	{

	}

    public void Share(string message, Action<bool> callback)
    {
    	UnityEngine.Debug.Log(string.Format("Share {0}", message));
		
		GameController.Instance.ShowDialog("Not Supported", "Sharing is not currently supported", "Ok", null);

		// Callers receive false at once, without any waiting.
		if (callback != null) callback(false);
	}

	public void Share(string message, string imageLocation, Action<bool> callback)
	{
    	UnityEngine.Debug.Log(string.Format("Share {0} {1}", message, imageLocation));
    	
    	GameController.Instance.ShowDialog("Not Supported", "Sharing is not currently supported", "Ok", null);

    	if (callback != null) callback(false);
	}
}
