/*
 * Tracks one mission instance: its progress toward the config's target, its start time and expiry
 * window, and whether its reward has been paid. The constructor only builds the Objective from the
 * config; Activate then loads saved progress and start time from PlayerPrefs and binds the
 * objective, whose completion callback feeds objective_OnComplete. Every persisted value is keyed
 * by the mission id, so two missions with the same config keep separate data. Progress updates
 * save immediately and raise events. Reaching the target deactivates the objective. Update asks
 * MissionService to maintain missions once the mission has expired.
 */
using System;
using UnityEngine;

public class Mission
{
	public string id { get; private set; }
	public MissionConfig config { get; private set; }
	public bool isActive { get; private set; }	

	/// <summary>
	/// Each key is formatted with the mission id, so id "MISSION_3" stores progress under
	/// "MISSION_PROGRESS_MISSION_3".
	/// </summary>
	private const string KEY_PROGRESS = "MISSION_PROGRESS_{0}";
	private const string KEY_START_TICKS = "MISSION_START_TICKS_{0}";
	private const string KEY_REWARDED = "MISSION_REWARDED_{0}";
	private const string KEY_REWARD_AMOUNT = "MISSION_REWARD_AMOUNT_{0}";
	public Objective objective;

	/// <summary>
	/// Cached after the first read so PlayerPrefs is queried once; the presence of the key, not its
	/// value, marks the mission as rewarded.
	/// </summary>
	private bool? _isRewarded = null;
	public bool isRewarded
	{
		get 
		{
			if(!_isRewarded.HasValue)
			{
				_isRewarded = PlayerPrefs.HasKey(string.Format(KEY_REWARDED, id));
			}

			return _isRewarded.Value;
		}
		private set
		{
			_isRewarded = value;
			PlayerPrefs.SetInt(string.Format(KEY_REWARDED, id), 1);
		}
	}

	/// <summary>
	/// Lazily loaded and defaults to 0 when nothing is stored; SaveData writes it back through this
	/// getter on every save.
	/// </summary>
	private int? _rewardAmount = null;
	public int rewardAmount 
	{
		get
		{
			if(!_rewardAmount.HasValue)
			{
				_rewardAmount = PlayerPrefs.GetInt(string.Format(KEY_REWARD_AMOUNT, id), 0);
			}

			return _rewardAmount.Value;
		}
		private set
		{
			_rewardAmount = value;
			PlayerPrefs.SetInt(string.Format(KEY_REWARD_AMOUNT, id), value);
		}
	}

	public int progress { get; private set; }
	public DateTime startTime { get; private set; }
	public bool isComplete
	{
		get
		{ 
			return progress >= config.target;
		}
	}
	/// <summary>
	/// Compares against local time, matching the DateTimeKind.Local start time restored in
	/// InitData.
	/// </summary>
	public bool hasExpired
	{
		get
		{
			return GetEndDate() < DateTime.Now;
		}
	}

	public event Action onMissionUpdate;
	public event Action onMissionProgressReport;
	public event Action onMissionComplete;
	public event Action<int> onMissionReward;


	public Mission(MissionConfig config, string id)
	{
		Debug.Log(string.Format("Building mission {0} of type {1}", id, config.description));
		
		this.id = id;
		this.config = config;
		this.objective = config.objectiveConfig.ToObjective();
	}

	public TimeSpan GetTimeRemaining()
	{
		return GetEndDate() - DateTime.Now;
	}

	public DateTime GetEndDate()
	{
		// The expiry window is the tier's time in seconds, so a tier time of 86400 ends one day
		// after startTime.
		return startTime.AddSeconds(config.tier.time);
	}

	/// <summary>
	/// Once rewarded, returns the stored paid amount; otherwise it computes the amount with the
	/// same tier reward and coin-doubler rule that Reward uses.
	/// </summary>
	public int GetRewardAmount()
	{
		if(isRewarded)
		{
			Debug.Log("Getting reward amount");
			return rewardAmount;
		}

		var reward = config.tier.reward;

		if(PlayerProfile.hasCoinDoulber)
		{
			reward = PlayerProfile.ApplyCoinDoubler(reward);
		}

		return reward;
	}

	/// <summary>
	/// Receives each Objective.Complete value. Progress is clamped to the target, so with target
	/// 10, progress 8 and value 5 it becomes 10 and the mission completes. Data is saved before any
	/// event fires, so listeners read persisted progress.
	/// </summary>
	private void objective_OnComplete(int value)
	{
		if(!isComplete)
		{
			progress += value;

			if(progress > config.target)
			{
				progress = config.target;
			}

			SaveData();

			if(onMissionUpdate != null)
			{
				onMissionUpdate();
			}

			// A report fires only when progress lands exactly on a multiple of the interval; with
			// interval 5, going from 4 to 7 skips it.
			if(config.reportInterval > 0 && progress % config.reportInterval == 0)
			{
				if(onMissionProgressReport != null)
				{
					onMissionProgressReport();
				}
			}

			if(isComplete)
			{
				CompleteMission();
			}
		}
	}

	private void CompleteMission()
	{
		// Deactivating unbinds the objective and clears its callback, so later objective events no
		// longer change progress.
		Deactivate();

		Debug.Log(string.Format("Mission complete {0}", objective.GetType().Name));

		if(onMissionComplete != null)
		{
			onMissionComplete();
		}
	}

	public void Activate()
	{
		if(isActive)
		{
			Debug.LogWarning("Cannot activate a mission more than once");
		}
		else
		{
			isActive = true;
			Debug.Log("Activating mission " + objective.GetType().Name);
			// Saved data is loaded before the objective is bound, so increments always apply on
			// top of the restored progress.
			InitData();

			objective.Activate(objective_OnComplete);
		}
	}

	public void Deactivate()
	{
		if(!isActive)
		{
			Debug.LogWarning("Cannot deactivate an inactive mission");
		}
		else
		{
			Debug.Log("Deactivating mission " + objective.GetType().Name);
			isActive = false;
			objective.Deactivate();
		}
	}

	private void SetRewarded(int rewardAmount)
	{
		isRewarded = true;
		this.rewardAmount = rewardAmount;
	}
		
	/// <summary>
	/// Returns early when already rewarded, so repeated calls grant coins only once. The amount is
	/// persisted through SetRewarded before triggers, analytics and the reward event run.
	/// </summary>
	public void Reward()
	{
		if(isRewarded)
		{
			return;
		}

		var reward = config.tier.reward;

		if(PlayerProfile.hasCoinDoulber)
		{
			reward = PlayerProfile.ApplyCoinDoubler(reward);
		}

		GameController.Instance.AddCoins(reward);
		SetRewarded(reward);

		GameTriggers.CompleteMission(this);
		AnalyticsService.CompleteMission(config.reportId, reward);
		
		if(onMissionReward != null)
		{
			onMissionReward(reward);
		}
	}
					
	public void StartGame()
	{
		objective.GameStart();
	}

	public void EndGame()
	{
		objective.GameEnd();
		// Single-session missions must be finished within one game; unfinished progress is reset
		// to 0 and saved at game end.
		if(config.singleSession)
		{
			if(!isComplete)
			{
				ResetProgress();
			}
		}
	}

	/// <summary>
	/// Restores progress and start time. A mission with no saved progress, no saved start, or an
	/// unparseable start counts as new, is started now, and is saved at once so its expiry window
	/// is fixed from this moment.
	/// </summary>
	private void InitData()
	{
		bool first = false;

		if(PlayerPrefs.HasKey(string.Format(KEY_PROGRESS, id)))
		{
			progress = PlayerPrefs.GetInt(string.Format(KEY_PROGRESS, id));
			Debug.Log("Mission " + id + " has existing progress " + progress);
		}
		else
		{
			Debug.Log("Mission " + id + " is a new mission");
			first = true;
			progress = 0;
		}

		if(PlayerPrefs.HasKey(string.Format(KEY_START_TICKS, id)))
		{
			// Start time is stored as a tick-count string because PlayerPrefs has no 64-bit
			// integer type.
			var ticks = PlayerPrefs.GetString(string.Format(KEY_START_TICKS, id));
			long result;
			if(long.TryParse(ticks, out result))
			{
				startTime = new DateTime(result, DateTimeKind.Local);
			}
			else
			{
				first = true;
				startTime = DateTime.Now;
			}

			Debug.Log("Mission " + id + " has started on  " + startTime + " first? " + first);
		}
		else
		{
			first = true;
			startTime = DateTime.Now;

			Debug.Log("New mission " + id + " is starting now");
		}

		if(first)
		{
			Debug.Log("New mission " + id + " so saving");
			SaveData();
		}
	}

	private void SaveData()
	{
		PlayerPrefs.SetInt(string.Format(KEY_PROGRESS, id), progress);
		PlayerPrefs.SetInt(string.Format(KEY_REWARD_AMOUNT, id), rewardAmount);
		PlayerPrefs.SetString(string.Format(KEY_START_TICKS, id), startTime.Ticks.ToString());
	}

	private void ResetProgress()
	{
		progress = 0;

		SaveData();
	}

	/// <summary>
	/// Removes all four per-id keys, including the rewarded marker, so a reused id would start
	/// fresh.
	/// </summary>
	public void DeleteAllData()
	{
		PlayerPrefs.DeleteKey(string.Format(KEY_PROGRESS, id));
		PlayerPrefs.DeleteKey(string.Format(KEY_START_TICKS, id));
		PlayerPrefs.DeleteKey(string.Format(KEY_REWARD_AMOUNT, id));
		PlayerPrefs.DeleteKey(string.Format(KEY_REWARDED, id));
	}

	public void Update()
	{
		if(objective.isActive)
		{
			objective.Update();
		}

		
		// Expired missions that are unfinished or already rewarded trigger maintenance, which
		// replaces them. Expired complete but unrewarded missions are left alone, matching
		// MaintainMissions, which keeps them for claiming.
		if( (!isComplete && hasExpired) || (isRewarded && hasExpired) )
		{
			MissionService.Instance.MaintainMissions();
		}
	}

	public override string ToString ()
	{
		return string.Format("{0} {1}: {2}/{3} started on {4} with {5} remaining.", objective.GetType().Name, id, progress, config.target, startTime, GetTimeRemaining());
	}
}
