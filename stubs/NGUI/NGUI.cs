// Stand-in for the UI kit (NGUI): labels, sprites, panels, the scroll bar and the two tweens the
// scripts use. Nothing is rendered; each widget keeps the state the scripts set and the host shows.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = string.Empty;
}

public class UISprite : MonoBehaviour
{
    public string spriteName = string.Empty;
    public Color color = Color.white;
}

public class UIPanel : MonoBehaviour
{
    public float alpha = 1f;
}

public class UIScrollBar : MonoBehaviour
{
    public float value;
}

/// <summary>Spins a widget while enabled; the scripts only switch it on and off.</summary>
public class TweenRotation : MonoBehaviour
{
}

/// <summary>
/// Fades the UIPanel on its object from 0 to 1 (forward) or back (reverse) over duration seconds
/// of unscaled time, then disables itself. Enabled when its scene starts, it plays forward.
/// </summary>
public class TweenAlpha : MonoBehaviour
{
    public float duration = 1f;
    float factor;
    float direction = 1f;

    public void PlayForward()
    {
        direction = 1f;
        enabled = true;
    }

    public void PlayReverse()
    {
        direction = -1f;
        enabled = true;
    }

    void Update()
    {
        factor = Mathf.Clamp01(factor + direction * Time.unscaledDeltaTime / duration);
        UIPanel panel = GetComponent<UIPanel>();
        if (panel != null)
            panel.alpha = factor;
        if (factor == (direction > 0 ? 1f : 0f))
            enabled = false;
    }
}
