// Stand-in for the scene-manager kit's transition base: fade in while Process says so, load the
// screen, fade out while Process says so, then destroy the transition's object.
using System.Collections;
using UnityEngine;

public abstract class SMTransition : MonoBehaviour
{
    public enum State { Fade_In, Fade_Out }

    public string screenId;
    public State state;

    void Start()
    {
        StartCoroutine(Run());
    }

    IEnumerator Run()
    {
        IEnumerator transition = DoTransition();
        while (transition.MoveNext())
            yield return transition.Current;
        Destroy(gameObject);
    }

    protected virtual IEnumerator DoTransition()
    {
        state = State.Fade_In;
        for (float elapsed = 0f; Process(elapsed); elapsed += Time.unscaledDeltaTime)
            yield return null;
        Application.LoadLevel(screenId);
        yield return null;
        state = State.Fade_Out;
        for (float elapsed = 0f; Process(elapsed); elapsed += Time.unscaledDeltaTime)
            yield return null;
    }

    protected abstract bool Process(float elapsedTime);
}
