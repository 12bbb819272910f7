/*
 * Eases Unity's global Time.timeScale toward the serialized timeScale target over
 * slowTimeChangeDuration, shaped by adjustTimeCurve, and scales fixedDeltaTime to match. Shift and
 * ShiftForDuration set a temporary target while remembering the first pre-shift value. ClearShift
 * restores that value, either when called directly or once a timed shift elapses. Setting paused
 * freezes time, and the paused span is added to pauseOffset so that runtime, measured on the real
 * clock, skips it and timed shifts don't expire during a pause.
 */
using UnityEngine;


public class TimeController : SingletonBehaviour<TimeController>
{
    public delegate void AdjustTimeStartDelegate(float targetTimeScale);

    [SerializeField]
    [Range(0f, 1f)]
    public float timeScale = 1f;
    [SerializeField]
    private float slowTimeChangeDuration = 0.3f;
    [SerializeField]
    private AnimationCurve adjustTimeCurve;

    float? currentTimeScaleValue;
    float? changeTimeScaleStart;

    float? shiftStartTime;
    float? shiftDuration;
    float? shiftOriginalTimeScale;
    public bool paused;

    private bool isPaused;
    private float? pauseStartTime;
    private float pauseOffset;

    private float runtime { get { return (Time.realtimeSinceStartup - pauseOffset); } }
    private float originalTimeStep;

    public void Shift(float targetTimeScale)
    {
        // Only the first of nested shifts records the original, so ClearShift goes back to the
        // value from before any shift.
        if (shiftOriginalTimeScale == null)
            shiftOriginalTimeScale = timeScale;
        timeScale = targetTimeScale;
    }

    public void ShiftForDuration(float targetTimeScale, float duration)
    {
        shiftStartTime = runtime;
        shiftDuration = duration;
        if (shiftOriginalTimeScale == null)
            shiftOriginalTimeScale = timeScale;
        timeScale = targetTimeScale;
    }

    protected override void SingletonAwake()
    {
        pauseOffset = 0;
        originalTimeStep = Time.fixedDeltaTime;
    }


    void Start()
    {

    }

    void UpdateShift()
    {
        if (shiftStartTime != null)
        {
            if (runtime - shiftStartTime >= shiftDuration)
            {
                ClearShift();
            }
        }
    }

    public void ClearShift()
    {
        if (shiftOriginalTimeScale != null)
        {
            timeScale = shiftOriginalTimeScale.Value;
            shiftOriginalTimeScale = null;

            shiftStartTime = null;
            shiftDuration = null;
        }
    }

    void UpdateTimescale()
    {
        float newTimescale = Time.timeScale;

        if (timeScale != newTimescale)
        {
            if (slowTimeChangeDuration <= 0)
            {
                newTimescale = timeScale;
            }
            else
            {
                // The first frame with a mismatch only records the starting scale and time;
                // Time.timeScale keeps its value until the next frame begins interpolating.
                if (changeTimeScaleStart == null)
                {
                    currentTimeScaleValue = newTimescale;
                    changeTimeScaleStart = runtime;
                }
                else
                {
                    float delta = runtime - changeTimeScaleStart.Value;
                    float normalized = Mathf.Clamp01(delta / slowTimeChangeDuration);
                    // With a 0.3s duration and 0.15s elapsed, normalized is 0.5, and the curve's
                    // value at 0.5 sets the blend between the recorded start and the target.
                    newTimescale = Mathf.Lerp(currentTimeScaleValue.Value, timeScale, adjustTimeCurve.Evaluate(normalized));

                    if (normalized == 1f)
                    {
                        currentTimeScaleValue = null;
                        changeTimeScaleStart = null;
                    }
                }
            }
        }
        Time.timeScale = newTimescale;
        // At scale 0.5 a 0.02 step becomes 0.01 game seconds, so physics still runs 50 steps per
        // real second.
        Time.fixedDeltaTime = originalTimeStep * newTimescale;
    }

    // Update is called once per frame
    void Update()
    {
        if (paused)
        {
            if (!isPaused)
            {
                Time.timeScale = 0.0f;
                pauseStartTime = Time.realtimeSinceStartup;
                isPaused = true;
            }

            return;
        }
        else if (isPaused)
        {
            isPaused = false;
            pauseOffset += (Time.realtimeSinceStartup - pauseStartTime.Value);
            pauseStartTime = null;
        }

        UpdateShift();
        UpdateTimescale();
    }
}
