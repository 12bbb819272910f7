/*
 * Development helper driven by key presses: it pauses time, cycles the window through a fixed list
 * of portrait resolutions, saves screenshots, and toggles the HUD and drag handle. Screenshots go
 * into a folder under the application's data path and are numbered by a counter kept in
 * PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class ScreenCapture : MonoBehaviour {

	public KeyCode cycleResolution;
	public KeyCode screenshotCurrent;
	public KeyCode screenshotAll;
	
	public KeyCode pause;

	public KeyCode toggleHud;
	public GameObject hud;
	public GameObject dragHandle;

	private bool isPaused;
	/// <summary>
	/// Null until the first NextResolution call; activeResolution must not be read before then.
	/// </summary>
	private int? resolutionIndex;

	string screenshotLocation = "screenshots";
	string screenshotFilename = "astroattack_{0}_{1}x{2}.png";
	string ScreenshotIdKey = "DEV_SCREENSHOT_ID";
	
	Vector2[] resolutions = 
	{
		//iphone 4
		new Vector2 (640, 960),
		//iphone 5
		new Vector2 (640, 1136),
		//iphone 6
		new Vector2 (750, 1334),
		//iphone 6+
		new Vector2 (1242, 2208),

		//iPad
		new Vector2 (1536, 2048),
		//ipad pro
		new Vector2 (2048, 2732)
	};

	Vector2 activeResolution
	{
		get { return resolutions [resolutionIndex.Value]; }
	}

	// Use this for initialization
	void Start () {
		
	}

	/// <summary>
	/// Only the GetInt is under the if; SetInt and return always run. With no key stored, the first
	/// call returns 1 and stores 2.
	/// </summary>
	public string NextScreenshotId()
	{
		int id = 1;
		if (PlayerPrefs.HasKey (ScreenshotIdKey))
			id = PlayerPrefs.GetInt (ScreenshotIdKey);
			PlayerPrefs.SetInt (ScreenshotIdKey, id + 1);
			return id.ToString();
	}

	void TakeScreenshot(string id)
	{
		string applicationLocation = Application.dataPath + "/" + screenshotLocation;
		if (!Directory.Exists (applicationLocation))
			Directory.CreateDirectory (applicationLocation);

		Application.CaptureScreenshot(applicationLocation + "/" + string.Format(screenshotFilename, id, Screen.width, Screen.height));
	}

	void SetPaused(bool value)
	{
        TimeController.Instance.paused = value;
    }

	void NextResolution()
    {
		// Null starts at -1, so the first press selects index 0. From index 5 of six entries, 6 %
		// 6 wraps back to 0.
		int index = resolutionIndex ?? -1;
        index++;
        index %= resolutions.Length;
		resolutionIndex = index;
		Screen.SetResolution((int)activeResolution.x, (int)activeResolution.y, false);
	}

	IEnumerator TakeAllScreenshots()
	{
		var id = NextScreenshotId ();

		// All shots share one id and differ by the width and height in their names. Waiting a
		// frame lets the new resolution apply first. Six steps from any index end where they
		// began.
		for(int i = 0; i < resolutions.Length;i++)
		{
			NextResolution ();
			yield return null;
			TakeScreenshot (id);
		}
	}

    #region Monobehaviour

	// Update is called once per frame
	void Update () {

		if (Input.GetKeyDown(pause))
		{
			// Logs the state before it flips.
			Debug.Log("Pause " + isPaused);
			isPaused = !isPaused;
            SetPaused(isPaused);
		}

		if (Input.GetKeyDown(cycleResolution))
		{
			Debug.Log("Changing resolution");
			NextResolution ();
		}

		if (Input.GetKeyDown(screenshotCurrent))
		{
			TakeScreenshot (NextScreenshotId ());
			
		}

		if (Input.GetKeyDown(screenshotAll))
		{
			StartCoroutine (TakeAllScreenshots ());
			
		}

		if (Input.GetKeyDown(toggleHud))
		{
			hud.gameObject.SetActive(!hud.gameObject.activeSelf);
			dragHandle.gameObject.SetActive(!dragHandle.gameObject.activeSelf);
		}

	}
    #endregion
}
