/*
 * Small helpers: a uniform vector, a time-scale setter that keeps the physics step in proportion,
 * and random strings drawn from letters with optional digits.
 */
using UnityEngine;

public static class CommonMethods
{
    const float BASE_FIXED_DELTA_TIME = 0.02f;
    const string LETTERS = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ";
    const string DIGITS = "0123456789";

    public static Vector3 Vector3FromFloat(float value)
    {
        return new Vector3(value, value, value);
    }

    // The physics step shrinks with the time scale, so slow motion stays smooth.
    public static void SetTimeScaleSmoothed(float timeScale)
    {
        Time.timeScale = timeScale;
        // At a time scale of 0.5 the step becomes 0.02 × 0.5 = 0.01 seconds.
        Time.fixedDeltaTime = BASE_FIXED_DELTA_TIME * timeScale;
    }

    public static string RandomString(int length, bool withDigits)
    {
        string chars = withDigits ? LETTERS + DIGITS : LETTERS;
        char[] result = new char[length];
        for (int i = 0; i < length; i++)
        {
            // The integer Random.Range excludes its upper bound, so each index stays inside chars;
            // a length of 0 gives an empty string.
            result[i] = chars[Random.Range(0, chars.Length)];
        }
        return new string(result);
    }
}
