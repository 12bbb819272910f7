/*
 * Holds at most one mission for a configured tier and persists which mission it holds under two
 * slotId-based keys: the instance id and the config id. Load rebuilds the mission from those keys
 * and the game settings. SetMission subscribes to the mission's events, relays them through the
 * slot's own events, activates the mission and saves. ClearMission reverses that, deletes the
 * mission's saved data and saves the slot as empty. Each frame the slot ticks its mission.
 */
using UnityEngine;
using System;

[Serializable]
public class MissionSlot : MonoBehaviour
{
	public string slotId;

	public MissionTier tier;

	public event Action onMissionSet;
	public event Action onMissionUpdate;
	public event Action onMissionComplete;
	public event Action<int> onMissionReward;

	public Mission mission { get; private set; }

	string KEY_MISSION_SLOT_INSTANCE_ID = "MISSION_SLOT_INSTANCE_{0}";
	string KEY_MISSION_SLOT_TYPE_ID = "MISSION_SLOT_TYPE_{0}";

	void Start()
	{

	}

	void Update()
	{
		if(!isEmpty)
		{
			mission.Update();
		}
	}

	/// <summary>
	/// Deleting the mission's data here means a cleared mission cannot be restored; the slot keys
	/// are then written as empty strings.
	/// </summary>
	public void ClearMission()
	{
		if(mission != null)
		{
			mission.Deactivate();
			mission.DeleteAllData();

			mission.onMissionComplete -= mission_onMissionComplete;
			mission.onMissionProgressReport -= mission_onMissionProgressReport;
			mission.onMissionUpdate -= mission_onMissionUpdate;
			mission.onMissionReward -= mission_onMissionReward;
			mission = null;
		}

		Save();
	}

	public void SetMission(Mission newMission)
	{
		if(!isEmpty)
		{
			Debug.LogWarning("Setting a mission on an occupied slot - clearing the old mission");
			ClearMission();

		}

		// Handlers are attached before Activate, and the slot is saved after it, so the stored
		// keys always point at an activated mission.
		mission = newMission;
		mission.onMissionComplete += mission_onMissionComplete;
		mission.onMissionProgressReport += mission_onMissionProgressReport;
		mission.onMissionUpdate += mission_onMissionUpdate;
		mission.onMissionReward += mission_onMissionReward;

		mission.Activate();
		Save();

		Debug.Log("Loaded mission " + newMission.ToString() + " into slot " + slotId);

		if(onMissionSet != null)
		{
			onMissionSet();
		}
	}

	void mission_onMissionReward (int reward)
	{
		if(onMissionReward != null)
		{
			onMissionReward(reward);
		}
	}

	/// <summary>
	/// Unbinds the objective's event handlers when the slot object is destroyed, but keeps saved
	/// data so Load can restore the mission later.
	/// </summary>
	void OnDestroy()
	{
		if(mission != null && mission.isActive)
		{
			mission.Deactivate();
		}
	}

	void mission_onMissionUpdate ()
	{
		if(onMissionUpdate != null)
		{
			onMissionUpdate();
		}
	}

	void mission_onMissionProgressReport ()
	{
	}

	void mission_onMissionComplete ()
	{
		if(onMissionComplete != null)
		{
			onMissionComplete();
		}
	}

	public bool isEmpty
	{
		get
		{
			return mission == null;
		}
	}

	

	private void Save()
	{
		Debug.Log("Saving mission slot " + slotId);
		var key = string.Format(KEY_MISSION_SLOT_INSTANCE_ID, slotId);
		var typeKey = string.Format(KEY_MISSION_SLOT_TYPE_ID, slotId);

		if(mission != null)
		{
			PlayerPrefs.SetString(key, mission.id);
			PlayerPrefs.SetString(typeKey, mission.config.id);
		}
		else
		{
			// Empty strings rather than deleted keys mark an empty slot; Load treats this case as
			// unloadable and logs an error.
			PlayerPrefs.SetString(key, string.Empty);
			PlayerPrefs.SetString(typeKey, string.Empty);
		}
	}

	public void Load()
	{
		Debug.Log("Loading mission slot " + slotId);
		try
		{
			var key = string.Format(KEY_MISSION_SLOT_INSTANCE_ID, slotId);
			var typeKey = string.Format(KEY_MISSION_SLOT_TYPE_ID, slotId);

			if(PlayerPrefs.HasKey(key) && PlayerPrefs.HasKey(typeKey))
			{
				var missionInstanceId = PlayerPrefs.GetString(key);
				var missionTypeId = PlayerPrefs.GetString(typeKey);

				if(!string.IsNullOrEmpty(missionInstanceId) && !string.IsNullOrEmpty(missionTypeId))
				{
					var data = GameController.settings.missions.GetMissionData(missionTypeId);
					var config = data.GetMissionConfig();
					// The stored instance id is reused, so Mission.InitData finds the saved
					// progress and start time under the same keys.
					var mission = new Mission(config, missionInstanceId);
					SetMission(mission);
				}
				else
				{
					Debug.LogError("Could not load slot data: Instance ID " + missionInstanceId + " Mission ID " + missionTypeId);
				}
			}
			else
			{
				Debug.Log("Slot " + this.name + " has no saved data");
			}
		}
		catch(Exception e)
		{
			// Any failure while rebuilding, such as an unknown config id, leaves the slot empty
			// and its keys blank.
			Debug.LogError("Could not load mission: " + e);
			ClearMission();
		}
	}

	

}
