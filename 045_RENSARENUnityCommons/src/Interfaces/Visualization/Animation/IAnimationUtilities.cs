/*
 * Exposes animator state: whether it is enabled, idle, in the default state or in transition; the
 * current and next animation hashes; the clip name and state info; a write-only speed; and a
 * LookAt step that takes body transition info.
 */
using RENSAREN.UnityCommons.Interfaces.Animation;
using UnityEngine;

namespace RENSAREN.UnityCommons.Interfaces.Visualization.Animation
{
    public interface IAnimationUtilities
    {
        bool IsEnabled { get; }
        bool IsIdleState { get; }
        bool IsLastTransitionState { get; }
        int CurrentAnimationHash { get; }
        int NextAnimationHash { get; }
        string CurrentClipName { get; }
        AnimationInfo[] CurrentAnimationInfo { get; }
        AnimatorStateInfo CurrentAnimatorState { get; }

        bool IsDefaultState { get; }
        float AnimationSpeed { set; }
        bool IsInTransition { get; }

        void LookAt(BodyTransitionInfo currentState);
    }
}
