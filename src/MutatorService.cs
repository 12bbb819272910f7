/*
 * Turns game mutators on and off in response to secret codes and keeps the list of those currently
 * active. Entering any code listed in fpsModeCodes toggles the FPS mutator. ClearAll and Reload
 * act on the whole active list.
 */
using UnityEngine;
using System.Collections.Generic;


public class MutatorService : SingletonBehaviour<MutatorService>
{
    public List<string> fpsModeCodes;

    public GameMutator fpsMutator;

    private List<GameMutator> activeMutators = new List<GameMutator>();

    #region Mutator Modifications

    private void OnEnable()
    {
        SecretCodeService.onCodeEnter += SecretCodeService_onCodeEnter;
    }

    private void OnDisable()
    {
        SecretCodeService.onCodeEnter -= SecretCodeService_onCodeEnter;
    }

    private void SecretCodeService_onCodeEnter(string code)
    {
        if (fpsModeCodes.Contains(code))
        {
            Toggle(fpsMutator);
        }
    }


    /// <summary>
    /// Membership in activeMutators decides the direction. Activation also reports through
    /// GameTriggers.ActivateMutator, while deactivation has no matching trigger.
    /// </summary>
    void Toggle(GameMutator mutator)
    {
        if (!this.activeMutators.Contains(mutator))
        {
            AnalyticsService.EnableMutator(mutator.id);
            GameTriggers.ActivateMutator(mutator);
            this.activeMutators.Add(mutator);
            mutator.Activate();
        }
        else
        {
            AnalyticsService.DisableMutator(mutator.id);
            mutator.Deactivate();
            this.activeMutators.Remove(mutator);
        }
    }

    /// <summary>
    /// Deactivates each mutator but, unlike Toggle, sends no analytics; the list is cleared only
    /// after the loop.
    /// </summary>
    public void ClearAll()
    {
        foreach (var mutator in activeMutators)
        {
            Debug.Log("Deactivating " + mutator.GetType().Name);
            mutator.Deactivate();
        }
        Debug.Log("CLearing active mutators");
        activeMutators.Clear();
    }

    /// <summary>
    /// Runs Deactivate then Activate on each active mutator without changing the list.
    /// </summary>
    public void Reload()
    {
        foreach (var mutator in activeMutators)
        {
            mutator.Deactivate();
            mutator.Activate();
        }
    }
    #endregion

    // Use this for initialization
    void Start()
    {

    }
}
