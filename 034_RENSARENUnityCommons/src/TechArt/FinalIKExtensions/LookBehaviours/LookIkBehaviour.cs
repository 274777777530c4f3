/*
 * Look-at behaviours kept as assets, where each subclass answers GetDesiredState with a State: the
 * angle to look at, how long to linger and whether to return to the default afterwards. The
 * abstract base also holds NeedsInstantiation, fixed by each subclass constructor. The list
 * behaviour passes true and keeps a running index, while the single and random behaviours pass
 * false and keep no per-call state.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using UnityEngine;

namespace RENSAREN.UnityCommons.TechArt.FinalIKExtensions.LookBehaviours
{
    [CreateAssetMenu(menuName = "JAN/Look Behaviours/List Look")]
    public class ListLookBehaviour : LookIkBehaviour
    {
        [UsedImplicitly]
        public Vector3[] Angles;
        [UsedImplicitly]
        public Effects.Timelines.MinMax LingerTime;

        private int mCurrent;

        public override State GetDesiredState()
        {
            // Arguments evaluate left to right, so the end check sees the incremented index. With
            // 3 angles, the calls return indices 0, 1 and 2, and only the third reports
            // returnToDefault.
            return new State(Angles[mCurrent++], LingerTime.GetRandom(), mCurrent >= Angles.Length);
        }

        public ListLookBehaviour() : base(true)
        {
        }
    }

    [CreateAssetMenu(menuName = "JAN/Look Behaviours/Look")]
    public class LookBehaviour : LookIkBehaviour
    {
        [UsedImplicitly]
        public Vector3 Angle;
        [UsedImplicitly]
        public float LingerTime;
        [UsedImplicitly]
        public Vector3 StartAngle;

        public LookBehaviour() : base(false)
        {
        }

        public override State GetDesiredState()
        {
            return new State(Angle, LingerTime, true);
        }
    }

    public abstract class LookIkBehaviour : ScriptableObject
    {
        public struct State
        {
            [UsedImplicitly]
            public readonly Vector3 LookAt;
            /// <summary>
            /// Null when no starting direction is given; none of the behaviours here pass one.
            /// </summary>
            [UsedImplicitly]
            public readonly Vector3?StartLookAt;
            [UsedImplicitly]
            public readonly bool ReturnToDefault;
            [UsedImplicitly]
            public readonly float LingerTime;

            public State(Vector3 lookAt, float lingerTime = 0f, bool returnToDefault = false, Vector3? startLookAt = null)
            {
                LookAt = lookAt;
                LingerTime = lingerTime;
                ReturnToDefault = returnToDefault;
                StartLookAt = startLookAt;
            }
        }

        public abstract State GetDesiredState();

        /// <summary>
        /// Get-only, so it is fixed once by the constructor.
        /// </summary>
        public bool NeedsInstantiation { get; }

        protected LookIkBehaviour(bool needsInstantiation = true)
        {
            NeedsInstantiation = needsInstantiation;
        }
    }

    [CreateAssetMenu(menuName = "JAN/Look Behaviours/Random")]
    public class RandomLookBehaviour : LookIkBehaviour
    {
        [UsedImplicitly]
        public Effects.Timelines.MinMaxVector3 Dimensions;
        [UsedImplicitly]
        public Effects.Timelines.MinMax LingerTime;

        public RandomLookBehaviour() : base(false)
        {
        }

        public override State GetDesiredState()
        {
            // Each call draws a new angle and linger time and always asks to return to the
            // default.
            return new State(
                Dimensions.GetRandom(),
                LingerTime.GetRandom(),
                true);
        }
    }
}
