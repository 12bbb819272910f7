/*
 * A singleton component manages the MissionSlot children found under its transform at Start. It
 * loads each slot's saved mission and then runs maintenance. Maintenance clears expired missions,
 * except completed ones still awaiting reward, and fills empty slots with a random unused config
 * of the slot's tier. It also forwards game start and end to every filled slot, and reruns
 * maintenance when the app resumes or regains focus. Most entry points return early when
 * PlayerProfile.MissionsEnabled is false.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

public class MissionService : SingletonBehaviour<MissionService>
{
	string KEY_NEXT_MISSION_ID = "NEXT_MISSION_ID";
	private List<MissionSlot> slots = new List<MissionSlot>();
	
	void Start()
	{
		Debug.Log("Loading mission data in the mission service");
		slots = new List<MissionSlot>(transform.GetComponentsInChildren<MissionSlot>());
		LoadData();
	}

	public bool hasPendingReward()
	{
		foreach(var slot in slots)
		{
			if(!slot.isEmpty && slot.mission.isComplete && !slot.mission.isRewarded)
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// The counter starts at 1 and the incremented value is saved before returning. The first call
	/// returns "MISSION_1" and stores 2, so ids are not reused even if the mission is later
	/// cleared.
	/// </summary>
	private string GenerateMissionId()
	{
		int nextId = 1;

		if(PlayerPrefs.HasKey(KEY_NEXT_MISSION_ID))
		{
			nextId = PlayerPrefs.GetInt(KEY_NEXT_MISSION_ID);
			Debug.Log("We have some mission ids and the next one is " + nextId);
		}
		else
		{
			Debug.Log("Generated id for the first mission");	
		}

		PlayerPrefs.SetInt(KEY_NEXT_MISSION_ID, nextId + 1);
		Debug.Log("Saving the incremented mission id " + PlayerPrefs.GetInt(KEY_NEXT_MISSION_ID));
		
		var missionId = "MISSION_" + nextId;

		Debug.Log("Generated new mission id " + missionId);

		return missionId;
	}

	private void LoadData()
	{
		if(!PlayerProfile.MissionsEnabled()) return;

		foreach(var slot in slots)
		{
			slot.Load();
		}

		// Maintenance runs right after loading, so missions that expired while the app was closed
		// are replaced at startup.
		MaintainMissions();
	}

	public void MaintainMissions()
	{
		if(!PlayerProfile.MissionsEnabled()) return;

		foreach(var slot in slots)
		{
			if(!slot.isEmpty && slot.mission.hasExpired)
			{
				Debug.Log("Slot " + slot.slotId + " has expired - refreshing");

				// An expired mission that is finished but unpaid stays in its slot so the reward
				// can still be claimed.
				if(slot.mission.isComplete && !slot.mission.isRewarded)
				{
					Debug.Log("Not refreshing expired mission because it is finished but not rewarded");
				}
				else
				{
					Debug.Log("EXPIRED. Getting new mission: " + slot.mission.ToString());
					AnalyticsService.ExpireMission(slot.mission.config.reportId);
					slot.ClearMission();
				}
			}
		}

		RefreshMissions();
	}

	/// <summary>
	/// Fills each empty slot in order. When no config is available, the slot stays empty and an
	/// error is logged.
	/// </summary>
	private void RefreshMissions()
	{
		foreach(var slot in slots)
		{
			if(slot.isEmpty)
			{
				Debug.Log("Slot " + slot.name + " is empty - getting a new mission");
				var newMission = GenerateNewMission(slot.tier);

				if(newMission != null)
				{
					slot.SetMission(newMission);
				}
				else
				{
					Debug.LogError("Could not fill mission slot");
				} 
			}
		}
	}

	private Mission GenerateNewMission(MissionTier tier)
	{
		// Config ids already held by slots of the same tier are excluded, so one tier never holds
		// the same mission type twice.
		var activeMissionTypeIds = slots.Where(s => !s.isEmpty && s.tier == tier).Select(s => s.mission.config.id).ToList();

		var missionConfigs = GameController.settings.missions.GetMissionConfigs();
		missionConfigs = missionConfigs.Where(m => m.tier == tier && !activeMissionTypeIds.Contains(m.id)); //pool configs we can use

		if(missionConfigs.Count() == 0)
		{
			Debug.LogWarning("Could not find an available mission");
			return null;
		}
		else
		{
			// Random.Range with integer bounds excludes the upper bound, so three candidates yield
			// an index of 0, 1 or 2.
			return new Mission(missionConfigs.ElementAt( UnityEngine.Random.Range(0, missionConfigs.Count()) ), GenerateMissionId());
		}
	}

	private void ClearActiveMissions()
	{
		foreach(var slot in slots)
		{
			slot.ClearMission();
		}
	}

	public void ResetAllMissions()
	{
		ClearActiveMissions();
		RefreshMissions();
	}

	/// <summary>
	/// Incomplete missions report 0. The amount is read before ClearMission, because clearing
	/// deletes the mission's stored reward keys; the slot is then refilled.
	/// </summary>
	public void ClaimMissionReward(MissionSlot slot, out int reward)
	{
		if(!slot.mission.isComplete)
		{
			Debug.LogWarning("Cannot claim the reward of an incomplete mission");
			reward = 0;
			return;
		}
		reward = slot.mission.GetRewardAmount();
		slot.ClearMission();
		RefreshMissions();
	}

	public void StartGame()
	{
		if(!PlayerProfile.MissionsEnabled()) return;
		
		Debug.Log("Mission: Game Started");
		foreach(var slot in slots)
		{
			if(!slot.isEmpty)
			{
				slot.mission.StartGame();
			}
		}
	}

	public void EndGame()
	{
		if(!PlayerProfile.MissionsEnabled()) return;

		Debug.Log("Mission: Game Ended");

		foreach(var slot in slots)
		{
			if(!slot.isEmpty)
			{
				slot.mission.EndGame();
			}
		}
	}

	void OnApplicationPause(bool isPaused)
	{
		if(!isPaused)
		{
			MaintainMissions();
		}
	}

	void OnApplicationFocus(bool hasFocus)
	{
		// Gaining focus is treated like resuming from pause, so missions are maintained in both
		// cases.
		OnApplicationPause(!hasFocus);
	}
}
