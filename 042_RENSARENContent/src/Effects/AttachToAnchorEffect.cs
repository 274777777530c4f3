/*
 * Moves or reparents a transform onto a named anchor of a CharacterAnchorPoints set; each subclass
 * chooses which transform moves and which anchor set is used. The base EffectExecute checks its
 * inputs and saves the transform's parent, scale and rotation. It falls back to the target or
 * source anchors when no subclass has set Anchors, then aligns or attaches and finishes at once.
 * ResetAndDeactivate later either destroys the moved object or restores the saved state. Each
 * subclass sets InternalTargetTransform just before calling the base EffectExecute.
 */
using RENSAREN.Content.TechArt;
using RENSAREN.Core.Compability.Logging;
using UnityEngine;

namespace RENSAREN.Content.Effects
{
    public class AnAttachToAnchorEffect : BaseEffect
    {
        public bool      ApplyAnchorRotation = true;
        public bool      ApplyAnchorScale    = false;
        public bool      DestroyOnFinish     = false;
        public bool      DestroyOnReset      = false;
        public bool      RevertOnReset       = true;
        public bool      parentToAnchor      = false;
        public string    anchorName;
        public Vector3   PositionOffset;

        public Vector3 CoreOffset;

        public EffectTargetType EffectTargetType;

        /// <summary>
        /// Captured in EffectExecute before any change so that ResetAndDeactivate can revert;
        /// startRotation holds world euler angles, not local ones.
        /// </summary>
        private Transform   startParent;
        private Vector3     startScale;
        private Vector3     startRotation;

        protected CharacterAnchorPoints         Anchors;
        protected Transform                     InternalTargetTransform;

        protected override void EffectExecute()
        {
            // Every early exit still calls FinishEffect, so the timeline learns that the effect
            // ended even when nothing was moved.
            if (InternalTargetTransform == null || (anchorName == ""))
            {
                Logger.Error("(InternalTargetTransform == null): {0}, anchorName: {1}", InternalTargetTransform == null, anchorName);
                FinishEffect();
                return;
            }
            
            startParent = InternalTargetTransform.parent;
            startScale = InternalTargetTransform.localScale;
            startRotation = InternalTargetTransform.eulerAngles;
            // A subclass may already have filled Anchors; only when it is still null does
            // EffectTargetType choose, with Target picking TargetAnchors and any other value
            // picking SourceAnchors.
            if (Anchors == null)
                Anchors = (EffectTargetType == EffectTargetType.Target) ? TargetAnchors : SourceAnchors;
            

            if(Anchors == null)
            {
                Logger.Error("Anchors for {0} == null", InternalTargetTransform.name);
                FinishEffect();
                return;
            }
            if( ApplyAnchorScale )
                 InternalTargetTransform.localScale = Anchors.FindAnchor(anchorName).localScale;
            if (parentToAnchor)
            {
                Anchors.AttachToAnchor(InternalTargetTransform, anchorName, ApplyAnchorRotation, PositionOffset);
            }
            else
            {
                Anchors.AlignWithAnchor(InternalTargetTransform, anchorName, ApplyAnchorRotation, PositionOffset);
            }
            FinishEffect();
        }

        public override void ResetAndDeactivate()
        {
            // Cleared so that the next run picks its anchor set again instead of reusing this one.
            Anchors = null;
            if (InternalTargetTransform != null)
            {
                // DestroyOnReset wins over RevertOnReset; when both are false the transform stays
                // where the effect put it.
                if( DestroyOnReset)
                {
                    Destroy(InternalTargetTransform.gameObject);
                }
                else if ( RevertOnReset )
                {
                    // The parent is restored first, then local scale and world rotation, the same
                    // spaces they were saved in.
                    InternalTargetTransform.parent = startParent;
                    InternalTargetTransform.localScale = startScale;
                    InternalTargetTransform.eulerAngles = startRotation;
                }
            }
        }
        protected void FinishEffect()
        {
            // Reports completion to the timeline and disables the component; used on success and
            // on every failure path.
            OwningTimeline.EffectFinished(this);
            enabled = false;
        }
    }
    public class AttachToShipAnchorEffect : AnAttachToAnchorEffect
    {
        public Transform TargetTransform;

        /// <summary>
        /// Reads anchors from the core object of the chosen entity and not from the entity itself.
        /// If it is missing, a warning is logged and the effect reports finished without moving
        /// anything.
        /// </summary>
        protected override void EffectExecute()
        {
            
            UnityCommons.Interfaces.Visualization.ITimelineEntity ent = null;
            switch (this.EffectTargetType)
            {
                case EffectTargetType.Source:
                    ent = Environment.Source;
                    break;
                case EffectTargetType.Target:
                    ent = MainTarget;
                    break;
                default: UnityEngine.Debug.LogWarning("Unsupported EffectTargetType"); break;
            }
            if (ent == null)
            {
                UnityEngine.Debug.LogWarning("core == null");
                FinishEffect();
            }
            else
            {
                var core = Environment.GetCoreForTimelineEntity(ent);
                if (core == null)
                {
                    UnityEngine.Debug.LogWarning("ship == null");
                    FinishEffect();
                }
                else
                {
                    // Setting Anchors here makes the base skip its TargetAnchors/SourceAnchors
                    // choice, so the anchors come from the core object's components.
                    Anchors = core.GameObject.GetComponent<CharacterAnchorPoints>();
                    InternalTargetTransform = TargetTransform;
                    base.EffectExecute();
                }
            }
        }
    }
    public class AttachToAnchorEffect : AnAttachToAnchorEffect
    {
        public Transform TargetTransform;

        protected override void EffectExecute()
        {
            // The transform that moves is the one assigned in the inspector.
            InternalTargetTransform = TargetTransform;
            base.EffectExecute();
        }
    }

    public class AttachAnchorToAnchorEffect : AnAttachToAnchorEffect
    {
        public string AnchorToAttachName;
        public bool IsAnchorOnTarget;
        protected override void EffectExecute()
        {
            // Here the moved transform is itself an anchor, found by AnchorToAttachName on the
            // target's or the source's anchor set; the base then places it on the anchor named
            // anchorName.
            CharacterAnchorPoints toAttach = IsAnchorOnTarget ? TargetAnchors : SourceAnchors;
            InternalTargetTransform = toAttach.FindAnchor(AnchorToAttachName);
            base.EffectExecute();
        }
    }
}
