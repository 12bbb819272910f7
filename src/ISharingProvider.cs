using System;

public interface ISharingProvider
{
	void Init();
	void OnApplicationPause(bool isPaused);
	void Share(string message, Action<bool> callback);
	void Share(string message, string imageLocation, Action<bool> callback);
}
