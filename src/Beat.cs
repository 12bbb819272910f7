/*
 * Tracks a steady beat against Time.time. Static fields publish how far the current whole and half
 * beat have progressed (0 to 1) and how long until each next one, and static events fire as each
 * boundary passes. Update drives this every frame while bpm is positive. A bpm change only takes
 * effect at the next whole beat, where currBpm is refreshed.
 */
using System;
using UnityEngine;


public class Beat : SingletonBehaviour<Beat>
{
    public delegate void OnBeatHandler();

    public int bpm = 60;
    private float wholeBeatStart;

    public static float wholeBeatNormal;
    public static float halfBeatNormal;
    public static float wholeBeatLength;
    public static float halfBeatLength;

    public static float timeUntilNextBeat;
    public static float timeUntilNextHalfBeat;

    private int currBpm;
    private int halfBeatCount;

    public static event OnBeatHandler onWholeBeat;
    public static event OnBeatHandler onHalfBeat;

    void Start()
    {
        currBpm = bpm;
        wholeBeatStart = Time.time;
    }

    void UpdateBeats()
    {
        float beatTime = Time.time - wholeBeatStart;
        bool triggerWholeBeat = false;
        bool triggerHalfBeat = false;

        // At 60 bpm a beat lasts 1s, so 0.75s in gives a whole value of 0.75 and a half value of
        // 1.5 minus one counted half beat, which is 0.5.
        wholeBeatNormal = beatTime / wholeBeatLength;
        halfBeatNormal = (wholeBeatNormal / 0.5f) - halfBeatCount;

        if (halfBeatNormal >= 1f)
        {
            ++halfBeatCount;
            halfBeatNormal %= 1f;
            triggerHalfBeat = true;
        }

        if (wholeBeatNormal >= 1f)
        {
            wholeBeatNormal %= 1f;
            halfBeatCount = 0;
            currBpm = bpm;
            triggerWholeBeat = true;

            // Rebasing the start by the overshoot keeps later beats on the grid instead of
            // drifting by a frame's lateness each time.
            wholeBeatStart = Time.time - wholeBeatNormal * wholeBeatLength;
        }

        wholeBeatLength = 60f / currBpm;
        halfBeatLength = 60f / (Instance.currBpm * 2f);

        timeUntilNextBeat = (1f - wholeBeatNormal) * wholeBeatLength;
        timeUntilNextHalfBeat = (1f - halfBeatNormal) * halfBeatLength;


        // On a whole-beat frame the half value also crosses 1, so both events fire, half first.
        if (triggerHalfBeat)
        {
            if (onHalfBeat!= null)
                onHalfBeat();
        }

        if (triggerWholeBeat)
        {
            if (onWholeBeat != null)
                onWholeBeat();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (bpm <= 0)
            return;

        UpdateBeats();
    }

    public static float beatNormal(BeatType beatType)
    {
        switch (beatType)
        {
            case BeatType.Whole:
                return wholeBeatNormal;
            case BeatType.Half:
                return halfBeatNormal;
            default:
                // Any value other than Whole or Half is rejected.
                throw new NotSupportedException("Invalid Beat Type " + beatType);
        }
    }
}
