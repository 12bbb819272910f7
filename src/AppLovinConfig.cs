/*
 * Instance lazily creates one config whose constructor fetches the Android bridge singleton
 * through JNI, and setSdkKey forwards the key to that bridge. The bridge handle is static, so
 * every instance shares it, and this works only where AndroidJavaClass does, on Android.
 */
using UnityEngine;
using System.Runtime.CompilerServices;

public class AppLovinConfig
{
	static AppLovinConfig mInstance;
	static readonly string AndroidBridge = "com.supersonic.unity.androidbridge.AndroidBridge";
	static AndroidJavaObject _androidBridge;
	
	public static AppLovinConfig Instance
	{
		get
		{
			if (mInstance == null)
			{
				mInstance = new AppLovinConfig();
			}
			return mInstance;
		}
	}
	
	public AppLovinConfig()
	{
		using (AndroidJavaClass _mc = new AndroidJavaClass(AndroidBridge))
		{
			_androidBridge = _mc.CallStatic<AndroidJavaObject>("getInstance");
		}
	}
	
	public void setSdkKey(string key)
	{
		_androidBridge.Call("setAppLovinSDKKey", key);
	}
	
}
