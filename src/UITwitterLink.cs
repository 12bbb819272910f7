/*
 * Shows the account as @username; on click it tries the app's user URI first and can fall back to
 * the web profile.
 */
using UnityEngine;

public class UITwitterLink : MonoBehaviour {
	public string twitterUsername;
	public UILabel twitterText;
	void Awake ()
	{
		twitterText.text = "@"+twitterUsername;
	}

	void Start ()
	{
	}
	
	public void OnClick()
	{
		string uri="twitter://user?screen_name="+twitterUsername;
		string http = "https://www.twitter.com/"+twitterUsername;
		float curTime = Time.realtimeSinceStartup;
		Application.OpenURL(uri);
		// If OpenURL returns within a second, the app is taken as not opened, so the web page
		// opens too.
		if(Time.realtimeSinceStartup - curTime < 1f) { 
			Application.OpenURL(http);
		}
	}
}
