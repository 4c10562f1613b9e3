/*
 * Moves the shared alpha from its current value toward a target over a given time, one step per
 * frame, and clamps it at the target.
 */
using UnityEngine;
using System.Collections;

public static class Fade {

    public static float alpha;

    public static IEnumerator FadeScreen(float targetAlpha, float seconds)
    {
        float startAlpha = alpha;
        for (float t = 0; t < seconds; )
        {
            yield return null;
            t += Time.deltaTime;
            alpha = startAlpha + (targetAlpha - startAlpha) * System.Math.Min(t / seconds, 1);
        }
    }
}
