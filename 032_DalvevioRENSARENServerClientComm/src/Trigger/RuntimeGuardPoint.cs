/*
 * Wraps a guard point definition for runtime use, behind the same interface as patrol points. Most
 * values are read straight from the definition on each access, while the normalized view direction
 * and the resolved tags are computed once in the constructor. The area of interest and the
 * associated AI entity are settable and start unset, and ToString expects the area of interest to
 * be set. Unlike a patrol point, a guard point has no successor.
 */
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Tags;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using RENSAREN.Core.Compatibility.Math;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dalvevio.RENSAREN.ServerClientCommons.Trigger
{
    public class RuntimeGuardPoint : IRuntimeGuardAndPatrolPoint
    {
        private readonly GuardPointDefinition mGuardPointDefinition;
        private readonly Vector2D mNormalizedViewDirection;
        private readonly List<Tag> mGuardPointTags;

        public string ID => mGuardPointDefinition.ID;

        /// <summary>
        /// Converted from the definition's position by an explicit cast on each read.
        /// </summary>
        public IntVector2D Position => (IntVector2D)mGuardPointDefinition.Position;

        public IntVector2D ViewDirection => (IntVector2D)mGuardPointDefinition.ViewDirection;

        public Vector2D NormalizedViewDirection => mNormalizedViewDirection;

        public RuntimeAreaOfInterestTrigger RuntimeAreaOfInterest { get; set; }

        public Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities.Entity AssociatedAIEntity { get; set; }

        public List<Tag> GuardPointTags => mGuardPointTags;

        public RuntimeGuardPoint(GuardPointDefinition guardPointDefinition)
        {
            mGuardPointDefinition = guardPointDefinition;
            mNormalizedViewDirection = GetNormalizedViewDirection();
            // Each tag string is resolved as a guard point tag. Strings that resolve to null are
            // dropped by NotNull, so unknown strings leave no gap in the list.
            mGuardPointTags = guardPointDefinition.TagStrings.Select((string a) => Gameworld.Tags.Tags.GetTagFromString(a, typeof(Gameworld.Tags.Tags.GuardPoint))).NotNull().ToList();
        }

        public List<TriggerActivityGroupDefinition> Activities => mGuardPointDefinition.Activities;

        public int ExecutionCount => mGuardPointDefinition.ExecutionCount;

        public GuardAndPatrolPointActivityExecutionMode ExecutionMode => mGuardPointDefinition.ExecutionMode;

        /// <summary>
        /// Always null, so any walk from point to point stops at a guard point.
        /// </summary>
        public IRuntimeGuardAndPatrolPoint NextGuardAndPatrolPoint => null;

        public float MaximumViewDirectionDeviation => mGuardPointDefinition.MaximumViewDirectionDeviation;

        public float MaximumDistance => mGuardPointDefinition.MaximumDistance;

        private Vector2D GetNormalizedViewDirection()
        {
            return new Vector2D(mGuardPointDefinition.ViewDirection.X,
                mGuardPointDefinition.ViewDirection.Y).Normalize();
        }

        public override string ToString()
        {
            return $"RuntimeGuardPoint Pos[{Position}] View[{NormalizedViewDirection}] Entity[{AssociatedAIEntity}] PoI[{RuntimeAreaOfInterest.Id}]";
        }
    }
}
