/*
 * Shows and hides the game-over buttons by calling Show or Hide on a UITweenToggle, passing false
 * in both cases.
 */
using UnityEngine;

public class UIGameOverButtons : MonoBehaviour
{
    [SerializeField]
    private UITweenToggle tween;

    // Use this for initialization
    void Start ()
    {
	
	}

    public void Show()
    {
        tween.Show(false);
    }

    public void Hide()
    {
        tween.Hide(false);
    }
}
