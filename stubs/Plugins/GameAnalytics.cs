// Stands in for the GameAnalytics SDK (no analytics server here): each event is kept in a list and
// logged. GA_ContinuationManager, a piece of the same SDK, lives in src/GameAnalyticsSDK.
using System.Collections.Generic;
using UnityEngine;

namespace GameAnalyticsSDK
{
	public static class GameAnalytics
	{
		/// <summary>
		/// This public list of events exists only in this stub, so tests can read back what was
		/// sent; the SDK sends events to its servers and exposes no such list.
		/// </summary>
		public static readonly List<string> events = new List<string>();

		static void Add(string e)
		{
			events.Add(e);
			Debug.Log("GameAnalytics: " + e);
		}

		public static void NewDesignEvent(string eventName)
		{
			Add("design " + eventName);
		}

		public static void NewDesignEvent(string eventName, float eventValue)
		{
			Add("design " + eventName + " " + eventValue);
		}

		public static void NewProgressionEvent(GA_Progression.GAProgressionStatus status, string progression01, string progression02 = null)
		{
			Add("progression " + status + " " + progression01 + (progression02 == null ? "" : ":" + progression02));
		}

		public static void NewProgressionEvent(GA_Progression.GAProgressionStatus status, string progression01, string progression02, int score)
		{
			Add("progression " + status + " " + progression01 + ":" + progression02 + " score " + score);
		}

		public static void NewResourceEvent(GA_Resource.GAResourceFlowType flowType, string currency, float amount, string itemType, string itemId)
		{
			Add("resource " + flowType + " " + amount + " " + currency + " " + itemType + ":" + itemId);
		}

		public static void NewBusinessEvent(string currency, int amount, string itemType, string itemId, string cartType)
		{
			Add("business " + amount + " " + currency + " " + itemType + ":" + itemId + " " + cartType);
		}
	}

	public static class GA_Design
	{
		public static void NewEvent(string eventName)
		{
			GameAnalytics.NewDesignEvent(eventName);
		}
	}

	public static class GA_Progression
	{
		public enum GAProgressionStatus { GAProgressionStatusStart, GAProgressionStatusComplete, GAProgressionStatusFail }
	}

	public static class GA_Resource
	{
		public enum GAResourceFlowType { GAResourceFlowTypeSource, GAResourceFlowTypeSink }
	}
}
