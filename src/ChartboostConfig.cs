/*
 * Instance lazily creates one config whose constructor fetches the Android bridge singleton
 * through JNI into a static handle shared by every instance. setAppId and setAppSignature each
 * make one call on that bridge. A config must be constructed first, normally through Instance,
 * because the setters use the handle the constructor fills; AndroidJavaClass limits this to
 * Android.
 */
using UnityEngine;
using System.Runtime.CompilerServices;

public class ChartboostConfig
{	
	static ChartboostConfig mInstance;
	static readonly string AndroidBridge = "com.supersonic.unity.androidbridge.AndroidBridge";
	static AndroidJavaObject _androidBridge;

	public static ChartboostConfig Instance
	{
		get
		{
			if (mInstance == null)
			{
				mInstance = new ChartboostConfig();
			}
			return mInstance;
		}
	}

	public ChartboostConfig()
	{
		using (AndroidJavaClass _mc = new AndroidJavaClass(AndroidBridge))
		{
			_androidBridge = _mc.CallStatic<AndroidJavaObject>("getInstance");
		}
	}

	public void setAppId(string appId)
	{
		_androidBridge.Call("setChartboostAppId", appId);
	}
	
	public void setAppSignature(string appSignature)
	{
		_androidBridge.Call("setChartboostAppSignature", appSignature);
	}
}
