// Stands in for the StuckPixel Android share plug-in (no share sheet here): logs what would be shared.
using UnityEngine;

namespace StuckPixel
{
	public static class SPAndroidShare
	{
		public static void ShareByteArray(byte[] bytes, string subject, string text, bool optionA, bool optionB)
		{
			Debug.Log("SPAndroidShare: share '" + subject + "' text '" + text + "' with " + bytes.Length + " bytes");
		}
	}
}
