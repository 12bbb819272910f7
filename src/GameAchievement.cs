using UnityEngine;
using UnityEngine.Analytics;

public abstract class GameAchievement : BaseAchievement {
	private static readonly string COUNTER_ID = "ACHIEVEMENT_{0}";
	private string _counterId;
	private string counterId {
		get {
			if(_counterId == null)
				_counterId = string.Format(COUNTER_ID, id);
			return _counterId;
		}
	}

	public string iosId;
	public string androidId;

	public string platformId {
		get {
#if UNITY_IOS
			return iosId;
#else
			return androidId;
#endif
		}
	}

	public int target = 1;

	public void ReportProgress ()
	{
		UpdateProgressWithSocial(GetProgress());
	}

	public int GetProgress()
	{
		return CounterService.Instance.Get(counterId);
	}

	protected void IncrementProgress(int value = 1)
	{
		SetProgress(GetProgress() + value);
	}

	public void SetProgress(int value)
	{
		if(isComplete)
			return;

		if(value > target)
			value = target;

		CounterService.Instance.Set(counterId, value);
		UpdateProgressWithSocial(value);
		if(value >= target)
			Complete();
	}

	protected override void OnComplete ()
	{
		Debug.LogFormat("Completed achievement {0}", id);
		if(GetProgress() < target)
		{
			CounterService.Instance.Set(counterId, target);
			UpdateProgressWithSocial(target);
		}

		AnalyticsService.CompleteGameAchievement(id);
	}

	private void UpdateProgressWithSocial(int value)
	{
		if(target <= 0)
		{
			Debug.LogWarning(name + " cannot a target less than or equal to zero", gameObject);
			return;
		}

		double progressValue = ((double)value/(double)target) * 100;
		if(progressValue > 100)
			progressValue = 100;

		if(progressValue > 0)
		{
			GameSocialService.Instance.SubmitProgress(platformId, progressValue);
		}
	}

	public override void LoadComplete()
	{
		int progress = GetProgress();
		if(progress > 0)
		{
			UpdateProgressWithSocial(progress);
		}
	}
}
