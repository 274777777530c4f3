/*
 * Checks whether the target position lies within Range of the source, using the straight-line
 * distance between the two positions after converting them to 3D world vectors. The original
 * target position can be chosen instead, and In2D flattens both vectors so that height is ignored.
 */
using System;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions
{
    /// <summary>
    /// Whether or not the target position is in a throwable range
    /// </summary>
    public class TargetPositionInThrowRangeCondition : ASourceCondition
    {
        public bool In2D { get; set; }
        public float Range { get; set; } = 25f;
        public bool UseOriginalTargetPosition { get; set; }

        [UsedImplicitly]
        public TargetPositionInThrowRangeCondition() : base() {}

        public override bool IsFulfilledBy(ActivityParameters context)
        {
            var runtimeGrid = context.GameworldInstance.RuntimeGrid;

            var sourceV3 = LosWorldPosition.PositionToVector3D(context.Source.GetAgentGridPosition(), runtimeGrid, context.Source);
            var targetV3 = LosWorldPosition.PositionToVector3D(UseOriginalTargetPosition ? context.OriginalTargetPosition : context.TargetPosition, runtimeGrid);

            if (In2D)
            {
                sourceV3 = new Vector3D(sourceV3.X, 0, sourceV3.Z);
                targetV3 = new Vector3D(targetV3.X, 0, targetV3.Z);
            }

            // Inclusive Euclidean check: with height ignored, a source at X 0, Z 0 and a target at
            // X 15, Z 20 are 25 apart and pass the default Range of 25.
            if(Math.Sqrt((targetV3 - sourceV3).SquaredAbs()) <= Range)
            {
                return true;
            }

            return false;
        }
    }
}
