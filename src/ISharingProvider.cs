/*
 * Shares a message with an image path and reports success to the callback.
 */
using System;

public interface ISharingProvider
{
	void Init();
	void Share(string message, string imageLocation, Action<bool> callback);
}
