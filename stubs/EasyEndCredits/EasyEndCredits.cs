// Stand-in for the Easy End Credits asset (an outside Unity asset, global namespace): a component on
// the credits view that rolls the credits once when played. Nothing is drawn here; the roll lasts
// Duration seconds of the engine's clock, then it calls mFinishCallback (still playing) and stops. Stop
// ends a roll early without the callback.
using System;
using UnityEngine;

public class EasyEndCredits : MonoBehaviour
{
    /// <summary>Seconds one roll of the credits takes.</summary>
    public float Duration = 60f;

    /// <summary>Called when a roll has run to its end.</summary>
    public Action mFinishCallback;

    private float mElapsed;

    public bool IsPlaying { get; private set; }

    public void Play()
    {
        mElapsed = 0f;
        IsPlaying = true;
    }

    public void Stop()
    {
        IsPlaying = false;
    }

    private void Update()
    {
        if (!IsPlaying)
            return;

        mElapsed += Time.deltaTime;
        if (mElapsed >= Duration)
        {
            if (mFinishCallback != null)
                mFinishCallback();
            IsPlaying = false;
        }
    }
}
