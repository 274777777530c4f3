using System;
using RENSAREN.Client.Interfaces.Visualization.Storyboards.VisualizationProcessing;
using RENSAREN.UnityCommons.Interfaces.Visualization.Camera;
using RENSAREN.UnityCommons.Interfaces.Visualization.Camera.Unity;
using RENSAREN.UnityCommons.KeyframeAnimation.Easing;
using UnityEngine;

namespace RENSAREN.Client.Visualization.Storyboards.VisualizationProcessing
{
  /// <summary>
  /// Moves the camera onto the given bounds (an agent, or several agents together) over the given
  /// time and finishes when the camera module reports the target reached; the module reports at
  /// once when the bounds are already in view.
  /// </summary>
  public class MoveCameraToAgentVisualizationItem : IVisualizationItem, ICameraModuleObserver
  {
    private readonly Bounds mBounds;
    private readonly IMoveToTargetModule mMoveToTargetModule;
    private readonly float mDuration;
    private Action mCallback;

    public MoveCameraToAgentVisualizationItem(Bounds bounds, IMoveToTargetModule moveToTargetModule, float duration)
    {
      mBounds = bounds;
      mMoveToTargetModule = moveToTargetModule;
      mDuration = duration;
    }

    public void Execute(Action callback)
    {
      mCallback = callback;
      mMoveToTargetModule.MoveTo(this, mBounds, EaseOutSineFunction.Instance, mDuration);
    }

    public void OnTargetPositionReached()
    {
      // A cancelled move reports too; the callback is only passed on once.
      var callback = mCallback;
      mCallback = null;
      if (callback != null)
        callback();
    }

    public override string ToString()
    {
      return string.Format("MoveCameraToAgentVisualizationItem({0}, {1}s)", mBounds.center, mDuration);
    }
  }
}
