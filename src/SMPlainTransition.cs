/*
 * A scene transition with no visual effect: it waits one frame and then loads screenId, and
 * Process returns false on every call.
 */
using System.Collections;

using UnityEngine;

[AddComponentMenu("Scripts/SceneManager/Plain Transition")]
public class SMPlainTransition : SMTransition
{
    protected override IEnumerator DoTransition()
    {
        // Yields one frame before loading.
        yield return 0;
        Application.LoadLevel(screenId);
    }

    protected override bool Process(float elapsedTime)
    {
        return false;
    }
}
