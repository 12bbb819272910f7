/*
 * Persists named integer counters in PlayerPrefs under the key pattern "COUNTER_{0}", so a counter
 * named "kills" lives at "COUNTER_kills" and reads 0 until first set.
 */
using UnityEngine;

public class CounterService : SingletonBehaviour<CounterService>
{
    private const string COUNTER_KEY = "COUNTER_{0}";

    void Start()
    {

    }

    /// <summary>
    /// A read-modify-write that returns the new value, so a counter never set goes from 0 to 1.
    /// </summary>
    public int Increment(string key)
    {
        int count = Get(key);
        count++;

        Set(key, count);

        return count;
    }

    public int Decrement(string key)
    {
        int count = Get(key);
        count--;

        Set(key, count);

        return count;
    }

    public void Reset(string key)
    {
        Set(key, 0);
    }

    public int Get(string key)
    {
        return PlayerPrefs.GetInt(string.Format(COUNTER_KEY, key), 0);
    }

    public void Set(string key, int value)
    {
        PlayerPrefs.SetInt(string.Format(COUNTER_KEY, key), value);
    }
}
