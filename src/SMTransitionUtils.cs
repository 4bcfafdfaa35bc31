/*
 * Static helpers that turn elapsed time into 0–1 progress and fractional sizes into pixel counts.
 */
using UnityEngine;

public class SMTransitionUtils
{
    public static float SmoothProgress(float startOffset, float duration, float time)
    {
        // The linear progress passed through SmoothStep, so it eases in and out; 0.5 stays 0.5.
        return Mathf.SmoothStep(0.0f, 1.0f, Progress(startOffset, duration, time));
    }

    public static float Progress(float startOffset, float duration, float time)
    {
        // Elapsed time after startOffset, clamped to [0, duration] and divided by it; for example,
        // offset 0.5, duration 2 and time 1.5 give 0.5. A duration of 0 gives 0/0, which is NaN.
        return Mathf.Clamp((time - startOffset), 0.0f, duration) / duration;
    }

    public static int ToAbsoluteSize(float value, int maxSize)
    {
        // Values up to 1 are read as fractions of maxSize, for example 0.5 of 800 is 400; larger
        // values are pixels, with 250.7 floored to 250 and 900 clamped to 800.
        if (value <= 1.0f)
            value = maxSize * value;

        return (int) Mathf.Clamp(Mathf.Floor(value), 0.0f, maxSize);
    }
}
