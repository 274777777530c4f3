/*
 * Decides whether the source can melee the target and stores the outcome on the source workspace
 * as a MeleeResult. IsFulfilledBy checks the inputs first. CalculateMeleeAttackHeight then turns
 * the heights of the two cells, and of the link between them, into an attack height. IsStanceValid
 * rejects some of those heights when the target is prone or fallen. The stored result keeps the
 * computed height and, when the target has a stance, its stance id, even when the condition then
 * returns false.
 */
using System.Linq;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityConditions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Combat;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Jan
{
    public class TargetIsMeleeAttackableCondition : AnEntityCondition
    {
        [UsedImplicitly]
        public TargetIsMeleeAttackableCondition()
        { }

        public override bool IsFulfilledBy(EntityCalculationParameters context)
        {
            // The source needs a MeleeComponent, because that component supplies the
            // height-to-attack-type rule used below.
            if (!context.Source.TryGetComponent(out MeleeComponent meleeComponent))
            {
                return false;
            }

            if (context.Target == null)
            {
                return false;
            }

            var grid = context.GameworldInstance.RuntimeGrid;
            // Heights are read at the original target position, which must lie on the grid before
            // the grid indexer uses it.
            var originalTargetPosition = context.OriginalTargetPosition;
            if (!grid.IsPositionOnGrid(originalTargetPosition))
            {
                return false;
            }

            // A modified source position, when set, replaces the source's current cell, so the
            // check is made from that cell instead.
            var sourcePosition = context.SourceWorkspace.ModifiedSourcePosition ?? context.Source.GetAgentGridPosition();
            var meleeAttackHeight = CalculateMeleeAttackHeight(grid, sourcePosition, context.Target, originalTargetPosition, meleeComponent);
            var meleeResult = new MeleeResult(0, meleeAttackHeight);

            // Targets without a stance skip the stance rule, but the result is still stored before
            // returning.
            if (!context.Target.TryGetComponent(out StanceStateComponent stanceStateComponent))
            {
                context.SourceWorkspace.MeleeResult = meleeResult;
                return meleeAttackHeight != MeleeAttackHeight.None;
            }

            meleeResult.TargetStance = stanceStateComponent.CurrentState.Id;
            context.SourceWorkspace.MeleeResult = meleeResult;
            if (!IsStanceValid(meleeResult))
            {
                return false;
            }

            return meleeAttackHeight != MeleeAttackHeight.None;
        }

        private MeleeAttackHeight CalculateMeleeAttackHeight(IRuntimeGrid grid, IntVector2D sourcePosition, Entity target, IntVector2D targetPosition, MeleeComponent sourceMeleeComponent)
        {
            var actualTargetPosition = targetPosition;

            // the height of the cell the source entity attacks from.
            float sourcePositionHeight = (float)System.Math.Round(grid[sourcePosition].Height, 2);

            // the height of the cell the source entity attacks.
            float actualTargetPositionHeight = (float)System.Math.Round(grid[actualTargetPosition].Height, 2);

            // For targets with an ALightAreaComponent, the value from EntityHeight.FromEntityRoot
            // is added to the cell height before the difference is taken.
            if (target.HasComponent<ALightAreaComponent>())
            {
                actualTargetPositionHeight += EntityHeight.FromEntityRoot(target);
            }

            var heightDifference = actualTargetPositionHeight - sourcePositionHeight;

            var meleeAttackHeight = sourceMeleeComponent.GetAttackType(heightDifference);
            // Looks for a link from the source cell to the target cell. Without one, the attack
            // type from the height difference alone is returned.
            var runtimeGridLink = grid[sourcePosition].Links.GetByCellId(grid[actualTargetPosition].Id);
            if (runtimeGridLink == null)
            {
                return meleeAttackHeight;
            }

            // the height of the link between the source and the target cell
            var linkHeight = (double)System.Math.Round(runtimeGridLink.Height, 2);

            // When an entity with a HulkComponent stands in the linked cell and the cover type is
            // Cover, the link counts 1.6 lower: a link of 2.0 counts as 0.4.
            if (runtimeGridLink.Cell.Entities.Any(p => p.HasComponent<HulkComponent>()) && runtimeGridLink.CoverType == CellCoverType.Cover)
            {
                linkHeight -= 1.6f;
            }

            // for when the source entity and the target are on the same level.
            if (meleeAttackHeight == MeleeAttackHeight.Same)
            {
                // Example at source height 0: a link of 2.0 differs by more than 1.9 and blocks
                // the attack. A link of 1.0 passes this test and, with a target at height 0, makes
                // the next branch choose SameOverCover.
                if (System.Math.Abs(linkHeight - sourcePositionHeight) > 1.9f)
                {
                    meleeAttackHeight = MeleeAttackHeight.None;
                }
                else if (sourcePositionHeight - linkHeight < -0.01f && actualTargetPositionHeight - linkHeight < -0.01f)
                // for when the link is higher than both the source entity and the target.
                {
                    meleeAttackHeight = MeleeAttackHeight.SameOverCover;
                }
            }
            // when the source entity is lower than the target
            else if (meleeAttackHeight == MeleeAttackHeight.Up)
            {
                float maxHeight = System.Math.Max(sourcePositionHeight, actualTargetPositionHeight);
                // link height is higher than both the source entity and the target
                if (linkHeight - maxHeight > 0.01f)
                {
                    meleeAttackHeight = MeleeAttackHeight.None;
                }
            }

            return meleeAttackHeight;
        }

        private bool IsStanceValid(MeleeResult meleeResult)
        {
            // Down and SameOverCover attacks fail against a prone or fallen target; all other
            // combinations pass.
            if (meleeResult.AttackHeight == MeleeAttackHeight.Down || meleeResult.AttackHeight == MeleeAttackHeight.SameOverCover)
            {
                // Entity cannot be crouched or lying down
                if (meleeResult.TargetStance == GameLogicIDs.States.StanceProne || meleeResult.TargetStance == GameLogicIDs.States.StanceFallen)
                {
                    return false;
                }
            }

            return true;
        }
    }
}
