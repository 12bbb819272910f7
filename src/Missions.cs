/*
 * Mission assets: a library holds a list of mission entries and finds them by id, while each entry
 * pairs one mission config with one typed objective config. Reading a config through
 * GetMissionConfig also links the objective into it, so every lookup path returns configs with
 * their objective set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MissionLibrary : ScriptableObject
{
    public List<MissionData> missions = new List<MissionData>();

    [ContextMenu("Generate IDs")]
    public void GenerateIds()
    {
    }

    public IEnumerable<MissionConfig> GetMissionConfigs()
    {
        return missions.Select(m => m.GetMissionConfig());
    }

    public MissionData GetMissionData(string missionDataId)
    {
        // Linear scan that returns the first entry whose config id matches, or null when none
        // does; with duplicate ids only the earliest entry in the list is ever found.
        foreach (var m in missions)
        {
            if (m.GetMissionConfig().id == missionDataId)
            {
                return m;
            }
        }
        return null;
    }
}

public class GenericMissionData<TObjectiveConfig> : MissionData where TObjectiveConfig : ObjectiveConfig
{
    [SerializeField]
    public MissionConfig mission;

    [SerializeField]
    public TObjectiveConfig objective;

    public override void GenerateMissionId()
    {
        // Ids are filled only when empty, so an existing id never changes.
        if (mission != null && string.IsNullOrEmpty(mission.id))
        {
            mission.id = Guid.NewGuid().ToString();
        }
    }

    public override MissionConfig GetMissionConfig()
    {
        // The objective is copied in only once; a config that already has an objective keeps it.
        // The mission field must be assigned before this runs.
        if (mission.objectiveConfig == null)
        {
            mission.objectiveConfig = objective;
        }
        return mission;
    }
}

/// <summary>
/// Concrete, non-generic subclasses give Unity one class per objective type that it can create
/// assets from.
/// </summary>
public class MissionShootData : GenericMissionData<ObjectiveShootConfig> { }
public class MissionKillData : GenericMissionData<ObjectiveKillConfig> { }
public class MissionBounceData : GenericMissionData<ObjectiveBounceConfig> { }
public class MissionPacifistData : GenericMissionData<ObjectivePacifistConfig> { }
public class MissionActivePowerupsData : GenericMissionData<ObjectiveActivePowerupsConfig> { }
public class MissionActivePowerupSetData : GenericMissionData<ObjectiveActivePowerupSetConfig> { }
public class MissionDisableShieldData : GenericMissionData<ObjectiveDisableShieldConfig> { }
public class MissionScoreData : GenericMissionData<ObjectiveScoreConfig> { }
public class MissionCollectPowerupData : GenericMissionData<ObjectiveCollectPowerupConfig> { }
public class MissionPlayTimeData : GenericMissionData<ObjectivePlayTimeConfig> { }

public abstract class MissionData : ScriptableObject
{
    public abstract void GenerateMissionId();

    public abstract MissionConfig GetMissionConfig();
}
