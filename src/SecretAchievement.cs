/*
 * Secret counterpart of achievements: completion fires the UI unlock effect and analytics, and
 * subclasses report steps through NotifyProgress.
 */
using UnityEngine;
using UnityEngine.Analytics;

public abstract class SecretAchievement : BaseAchievement {
    public bool notifyProgress;

    /// <summary>
    /// Sealed, so subclasses hook OnSecretComplete and the effect and analytics cannot be skipped.
    /// </summary>
    protected sealed override void OnComplete ()
	{
		UIController.Instance.secretUnlockEffect.FireComplete();
		AnalyticsService.CompleteSecret(id);
        OnSecretComplete();
	}

    protected void NotifyProgress()
    {
        // The UI effect is opt-in per secret, but analytics records every progress call.
        if (notifyProgress)
        {
            UIController.Instance.secretUnlockEffect.FireProgress();
        }
        AnalyticsService.ProgressSecret(id);
        OnSecretProgress();
    }

    protected virtual void OnSecretComplete()
    {

    }

    protected virtual void OnSecretProgress()
    {

    }
}
