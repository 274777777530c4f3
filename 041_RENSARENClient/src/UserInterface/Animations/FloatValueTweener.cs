/*
 * Moves a float toward a target at a fixed rate per second of scaled time, passing each step to
 * the setter. The first Tween registers it with the update dispatcher. Update then moves the value
 * with Mathf.MoveTowards until it equals the target, and Stop unregisters it and runs the finished
 * callback.
 */
using System;
using RENSAREN.Core.Compatibility.Time;
using RENSAREN.Core.Compatibility.Timing;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.Animations
{
  public class FloatValueTweener : IUpdatableSystem
  {
    private readonly IUpdateDispatcher mUpdateDispatcher;
    private readonly float mDistancePerSecond;
    private readonly Action<float> mSetter;
    private bool mIsRunning;
    private float mTargetValue;
    private float mCurrentValue;
    private Action mFinishedCallback;

    public FloatValueTweener(
      IUpdateDispatcher updateDispatcher,
      float distancePerSecond,
      Action<float> setter,
      Action tweenFinished = null)
    {
      this.mUpdateDispatcher = updateDispatcher;
      this.mDistancePerSecond = distancePerSecond;
      this.mSetter = setter;
      this.mFinishedCallback = tweenFinished;
    }

    public void Tween(float oldValue, float newValue)
    {
      if (this.mIsRunning)
      {
        // While running, only the target changes; oldValue is ignored and motion continues from
        // the current value.
        this.mTargetValue = newValue;
      }
      else
      {
        this.mUpdateDispatcher.Register(this);
        this.mTargetValue = newValue;
        this.mCurrentValue = oldValue;
        this.mIsRunning = true;
      }
      this.mSetter(this.mCurrentValue);
    }

    public void Update(IDeltaTime delta)
    {
      // A rate of 2 with a 0.1 s scaled delta steps 0.2, so going from 0 to 1 takes five updates
      // and ends exactly on the target.
      this.mCurrentValue = Mathf.MoveTowards(this.mCurrentValue, this.mTargetValue, this.mDistancePerSecond * delta.ScaledDeltaTime);
      this.mSetter(this.mCurrentValue);
      if (this.mCurrentValue != this.mTargetValue)
        return;
      this.Stop();
    }

    public void Stop()
    {
      this.mIsRunning = false;
      this.mUpdateDispatcher.Unregister(this);
      if (this.mFinishedCallback == null)
        return;
      this.mFinishedCallback();
    }
  }
}
