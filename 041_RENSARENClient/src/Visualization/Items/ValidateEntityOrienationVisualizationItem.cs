/*
 * Reconciles each group member's logical view direction with the direction its visual entity is
 * actually facing, and copies the visual direction back when the two differ noticeably.
 */
using System;
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using RENSAREN.Client.Visualization.Agents;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using RENSAREN.Core.Compatibility.Math;

namespace RENSAREN.Client.Visualization.Items
{
    public class ValidateEntityOrienationVisualizationItem : AVisualizationItem
    {
        readonly IVisualEntityRegistry mVisualEntityRegistry;
        readonly HashSet<Entity> mGroupMembers;

        public ValidateEntityOrienationVisualizationItem(IVisualEntityRegistry visualEntityRegistry, HashSet<Entity> groupMembers)
        {
            mVisualEntityRegistry = visualEntityRegistry;
            mGroupMembers = groupMembers;
        }

        public override void Execute()
        {
            foreach (var groupMember in mGroupMembers)
            {
                // Members without a registered visual entity are skipped.
                if (mVisualEntityRegistry.TryGet(groupMember.Id, out IGenericVisualEntity visualEntity))
                {
                    var agentLookDir = groupMember.GetAgentViewDirection().ToVector2D().Normalize();
                    var realVisualEntityLookDir = visualEntity.LookDirection.Normalize();

                    // For unit vectors the dot product is the cosine of the angle between them, so
                    // 0.99 allows about 8 degrees of difference before a correction.
                    var angle = Vector2D.DotProduct(agentLookDir, realVisualEntityLookDir);

                    if (angle <= 0.99 && visualEntity.Entity.TryGetComponent(out PositionComponent posCom))
                    {
                        // The visual direction is scaled by 10 and rounded to fit the integer view
                        // direction; a look direction of (0.6, 0.8) becomes (6, 8).
                        var visibleStandDir = new IntVector2D((int)Math.Round(visualEntity.LookDirection.X * 10), (int)Math.Round(visualEntity.LookDirection.Y * 10));
                        posCom.SetViewDirection(visibleStandDir);
                    }
                }
            }
        }

        public override string ToString() => $"{nameof(ValidateEntityOrienationVisualizationItem)}";
    }
}
