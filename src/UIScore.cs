/*
 * Score display. It shows GameContext's current score and refreshes on every score change while
 * enabled. Highlight adds the best-score line, and Hide hides all three tweens.
 */
using UnityEngine;

public class UIScore : MonoBehaviour 
{
    [SerializeField]
    private UILabel value;
    [SerializeField]
    private UILabel bestValue;

    [SerializeField]
    private UITweenToggle valueTween;
    [SerializeField]
    private UITweenToggle bestTween;
    [SerializeField]
    private UITweenToggle highlightScoreTween;

    public void Show()
    {
        valueTween.Show(false);
        // Show refreshes at once, because the score event is subscribed only while the component
        // is enabled and changes made while it was disabled were not received.
        Refresh();
    }

    public void Hide()
    {
        highlightScoreTween.Hide(false);
        bestTween.Hide(false);
        valueTween.Hide(false);
    }

	// Use this for initialization
	void Start ()
    {
	}
	
    void Refresh()
    {
        value.text = GameContext.current.score.ToString();
    }

	void GameContext_onScoreChange ()
    {
        Refresh();
	}

    public void Highlight()
    {
        highlightScoreTween.Show(false);
        // BEST_SCORE is used as a format string, with the best score filling {0}.
        bestValue.text = string.Format(LanguageKeys.BEST_SCORE, PlayerProfile.GetBestScore());
        bestTween.Show(false);
    }

	void OnEnable()
	{
		// Subscribing here and unsubscribing in OnDisable keeps a disabled score from updating and
		// stops the static event from holding a destroyed object.
		GameContext.onScoreChange += GameContext_onScoreChange;
	}

	void OnDisable()
	{
		GameContext.onScoreChange -= GameContext_onScoreChange;
	}
}
