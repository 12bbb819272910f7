/*
 * Holds per-run game state in a lazily created static instance. Reset drops it, so the next read
 * of current builds a fresh one with default values.
 */
using System;
using UnityEngine;

public class GameContext
{
	public int difficultyLevel;

	public float currDragDistance;
	public int nextPowerupCount;
	public int nextInvaderCoinCount;

	// enemies alive
	public int activeEnemies;

    /// <summary>
    /// The event is static, so subscribers stay attached across Reset.
    /// </summary>
    public static event Action onScoreChange;

	private int _score;
	public int score
	{
		set
		{
			_score = value;
			// Fires on every assignment, even when the value is unchanged.
			if (onScoreChange != null) {
				onScoreChange.Invoke();
			}
		}
		get
		{
			return _score;
		}
	}

    public int coinsCollected;

    public Enemy deathSource;
    public Vector3 deathSourcePosition;

    private static GameContext _current;
    public static GameContext current
    {
        get
        {
            if (_current == null)
            {
                _current = new GameContext();
            }

            return _current;
        }
    }

    public static void Reset()
    {
        _current = null;
    }
}
