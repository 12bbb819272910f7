/*
 * Serializable mission definition. GetDescription localises the text and replaces each {0} with
 * the target, so "Kill {0}" with a target of 5 reads "Kill 5".
 */
using UnityEngine;

[System.Serializable]
public class MissionConfig
{
    const string TARGET_TOKEN = "{0}";

    public string id;
    public string reportId;
    public int target;
    public bool singleSession;
    public string description;
    public MissionTier tier;
    public int reportInterval = 1;
    public ObjectiveConfig objectiveConfig;

    public string GetDescription()
    {
        var localisedText = LanguageController.Localise(description);
        return localisedText.Replace(TARGET_TOKEN, target.ToString());
    }
}
