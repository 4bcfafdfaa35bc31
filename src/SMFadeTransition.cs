/*
 * A scene transition that covers the screen with overlayTexture and changes its alpha over
 * duration seconds. Process works out the alpha from elapsed time, and OnGUI draws the texture
 * with it.
 */
using UnityEngine;

[AddComponentMenu("Scripts/SceneManager/Fade Transition")]
public class SMFadeTransition : SMTransition
{
    public Texture overlayTexture;
    public float duration = 1.0f;

    private float progress;

    private void Awake()
    {
        // Only logs; the component stays in use when the texture is missing.
        if (overlayTexture == null)
            Debug.LogError("Overlay texture is missing");
    }

    protected override bool Process(float elapsedTime)
    {
        var time = elapsedTime;
        // Fade_Out runs time backwards; with duration 1 and 0.25 elapsed, time is 0.75 and
        // progress is smoothstep(0.75) = 0.84375.
        if (state == State.Fade_Out)
            time = duration - time;

        progress = SMTransitionUtils.SmoothProgress(0.0f, duration, time);

        // Returns true until duration has passed.
        return elapsedTime < duration;
    }

    public void OnGUI()
    {
        GUI.depth = 0;

        var color = GUI.color;
        GUI.color = new Color(1.0f, 1.0f, 1.0f, progress);

        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), overlayTexture);

        // The saved color is restored so other OnGUI drawing is not tinted.
        GUI.color = color;
    }
}
