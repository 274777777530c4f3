/*
 * Moves an entity by force and animates it. The constructor sorts the movement into one of four
 * kinds: self pull, push, pull or unspecified. It does this by comparing the source, the entity
 * and the end position. On the first Update it fires timeline events and starts the hit animation
 * that fits that kind and the configuration's squash and fall-down flags. Every Update before End
 * then advances the position through the base class. End stops the movement only once.
 */
namespace RENSAREN.Content.Effects
{
    using System;
    using Dalvevio.Unity.Timelines.Interfaces;
    using Core.Compatibility.Math;
    using ServerClientCommons.Interfaces.VisualGameworld.Timelines;
    using UnityCommons.Animation;
    using UnityCommons.Interfaces.Visualization;
    using Vector2D = Core.Compatibility.Math.Vector2D;

    internal class AnimatedForcedMovementBehaviour : AForcedMovementBehaviour
    {
        /// <summary>
        /// The entity that causes the movement; its ID and position decide the movement kind.
        /// </summary>
        private readonly ITimelineEntity mSource;
        private readonly ITimeline mTimeline;

        /// <summary>
        /// Makes sure the start events and animation fire on the first Update only, not again on
        /// later frames.
        /// </summary>
        private bool mProcessedStartEvents;
        private ForcedMovementType mForcedMovementType;

        public AnimatedForcedMovementBehaviour(ForcedMovementConfiguration configuration, ITimelineEntity timelineEntity, ITimelineEntity source, ITimeline timeline, string visualizationHint)
            : base(configuration, timelineEntity, visualizationHint)
        {
            this.mSource = source;
            this.mTimeline = timeline;

            DetermineMovementType();
        }

        private void DetermineMovementType()
        {
            // An entity that is its own source counts as a self pull, whether or not an end
            // position exists.
            if(TimelineEntity.ID == mSource.ID)
            {
                this.mForcedMovementType = ForcedMovementType.SelfPull;
            }
            else if(EndPosition.HasValue)
            {
                Vector2D sourcePos = this.mSource.GameObject.transform.position.ToVector2D();
                Vector2D myPos     = this.TimelineEntity.GameObject.transform.position.ToVector2D();
                Vector2D dest      = this.EndPosition.Value;

                Vector2D vecSrcMy  = myPos - sourcePos;
                Vector2D vecMyDest = dest - myPos;

                // The sign of the dot product tells whether the entity moves away from the source
                // or back toward it. Example: source (0,0), entity (1,0) and destination (3,0)
                // give (1,0)·(2,0) = 2, so Push. A destination of (-1,0) gives (1,0)·(-2,0) = -2,
                // so Pull. A zero dot product, a move at right angles, also counts as Pull.
                float dot = Vector2D.DotProduct(vecSrcMy, vecMyDest);

                this.mForcedMovementType = dot > 0 ? ForcedMovementType.Push : ForcedMovementType.Pull;
            }
            else
            {
                // Without an end position there is no direction to compare, so the kind stays
                // unspecified.
                this.mForcedMovementType = ForcedMovementType.Unspecified;
            }
        }

        public override void Update(float normalizedTime)
        {
            if(Ended)
                return;

            // Start events wait for the first Update instead of running in the constructor, so
            // they fire when the movement actually begins to play.
            if(!this.mProcessedStartEvents)
                ProcessTransistionStartEvents();

            UpdatePosition(normalizedTime);
        }

        private void ProcessTransistionStartEvents()
        {
            // The flag is set before the switch, so a case that starts no animation still counts
            // as processed.
            this.mProcessedStartEvents = true;

            switch(this.mForcedMovementType)
            {
                // An unspecified movement plays nothing unless the configuration includes a
                // squash.
                case ForcedMovementType.Unspecified:                
                    if(Configuration.IncludesSquash)
                    {
                        mTimeline.FireEvent("OnEvent_squashed");
                        mTimeline.FireEvent("OnEvent_pushed_start");
                        TimelineEntity.MecanimManager.PlayAnimationClip("HitType", 2, OnFinishedStartAnimation);
                    }

                    break;

                case ForcedMovementType.Pull:
                    if(Configuration.IncludesFallDown)
                        UnityEngine.Debug.LogWarning("Pull does not support falling down!");

                    TimelineEntity.MecanimManager.PlayAnimationClip("HitType", 7, OnFinishedStartAnimation);

                    break;

                // A self pull fires no events and starts no animation; it only warns when falling
                // down is configured.
                case ForcedMovementType.SelfPull:
                    if(Configuration.IncludesFallDown)
                        UnityEngine.Debug.LogWarning("Selfpull does not support falling down!");

                    break;

                case ForcedMovementType.Push:
                    if(Configuration.IncludesFallDown)
                    {
                        mTimeline.FireEvent("OnEvent_falling");
                        mTimeline.FireEvent("OnEvent_pushed_start");
                        // The fall-down branch changes the state with FireStateChange, while the
                        // other branches play a clip.
                        TimelineEntity.MecanimManager.FireStateChange("HitType", 6, OnFinishedStartAnimation);
                    }
                    else if(Configuration.IncludesSquash)
                    {
                        mTimeline.FireEvent("OnEvent_squashed");
                        mTimeline.FireEvent("OnEvent_pushed_start");
                        TimelineEntity.MecanimManager.PlayAnimationClip("HitType", 5, OnFinishedStartAnimation);
                    }
                    else
                    {
                        mTimeline.FireEvent("OnEvent_pushed_start");
                        TimelineEntity.MecanimManager.PlayAnimationClip("HitType", 4, OnFinishedStartAnimation);
                    }

                    break;

                default:
                    // Any movement kind not listed above throws.
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// The callback passed to every start animation; it does nothing.
        /// </summary>
        private void OnFinishedStartAnimation()
        {
        }

        public override void End()
        {
            // Repeated End calls return here, so EndMovement runs only once.
            if(Ended)
                return;

            EndMovement();
            this.Ended = true;
        }
    }
}
