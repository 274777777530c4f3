/*
 * Decides where a missed shot actually lands and whom it hits. It works for a whole activity or
 * for a single entity calculation, and both entry points share one routine that differs only in
 * how the new target is stored. This happens only during a Run. A shot whose target already has a
 * non-miss hit quality keeps its target. Otherwise a cell is drawn from the weighted bullet
 * distribution area and removed from it, and the first targetable entity there that passes
 * TargetSelectionCondition becomes a hit. When bullet debugging is on, a debug marker result
 * records the landing cell.
 */
using System;
using System.Linq;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TargetSelection;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using Dalvevio.Unity.Implementations.Debugging;
using RENSAREN.Core.Compatibility;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class BulletDistributionCalculation : ASharedEntityCalculation
    {
        /// <summary>
        /// Opaque black, used for every debug landing marker.
        /// </summary>
        private readonly Color mHitFieldColor = new Color{R = 0, G = 0, B = 0, A = 1};
        public IEntityCondition TargetSelectionCondition { get; set; } = new TrueCondition();



        //===========================================================
        //  Constructor
        //===========================================================
        #region Constructor

        [UsedImplicitly]
        public BulletDistributionCalculation()
        {
        }

        #endregion


        //===========================================================
        //  Functions
        //===========================================================

        public override void ApplyTo(ActivityParameters activityContext)
        {
            base.ApplyTo(activityContext);
            // The routine runs with the activity's source as entity. A hit replaces all of the
            // activity's targets with the entity struck.
            DoStuff(new EntityCalculationParameters(activityContext.Source, activityContext), delegate (Entity entity)
            {
                SetTargetToActivityParameters(entity, activityContext);
            });
        }

        private void SetTargetToActivityParameters(Entity target, ActivityParameters activityContext)
        {
            // Clearing first leaves the struck entity as the only target.
            activityContext.TargetWorkspaces.Clear();
            activityContext.AddTarget(target);
        }

        public override void ApplyTo(EntityCalculationParameters parameters)
        {
            base.ApplyTo(parameters);
            DoStuff(parameters, delegate (Entity target)
            {
                parameters.Target = target;
            });
        }

        private void DoStuff(EntityCalculationParameters parameters, Action<Entity> setTarget)
        {
            if (parameters.Usage != ActivityUsage.Run) //important for equipment => there changes only occur on primary
            {
                return; //because skill is excecuted after the Eqipment of equipmentitem
            }
            // Each run starts again from the original target position, so a deviation from an
            // earlier bullet does not carry over.
            parameters.TargetPosition = parameters.OriginalTargetPosition;

            // A non-miss needs no deviation. With debugging on, only a marker at the original
            // target cell is added.
            if (parameters.SourceWorkspace.TargetPositionHitQuality != HitQuality.Miss)
            {
                if (parameters.GameworldInstance.MetaSystemsContext.DebugContext.DebugBulletSimulation)
                {
                    parameters.ResultBuilder.AddSourceResult(new BulletDistributionDebugCalculationResult(parameters.Source, parameters.OriginalTargetPosition, mHitFieldColor, MarkerType.Field));
                }
                return;
            }
            if (parameters.WeightedBulletDistributionArea.Count == 0)
            {
                return;
            }
            // TargetPosition takes the drawn cell even when it lies off the grid. In that case no
            // entity is hit and no marker is added.
            var bulletPos = CalculateBulletDeviation(parameters);
            parameters.TargetPosition = bulletPos;
            if (parameters.GameworldInstance.RuntimeGrid.IsPositionOnGrid(bulletPos))
            {
                // The default TrueCondition accepts any targetable entity, so the first one in the
                // cell is chosen.
                var entityInBulletField = parameters.GameworldInstance.RuntimeGrid[bulletPos].GetEntitiesWithTargetableOccupation().Where(e => 
                    TargetSelectionCondition.IsFulfilledBy(new EntityCalculationParameters(e, parameters))).FirstOrDefault();
                if (entityInBulletField != null)
                {
                    parameters.SourceWorkspace.TargetPositionHitQuality = HitQuality.Hit;
                    setTarget(entityInBulletField);
                }
                if (parameters.GameworldInstance.MetaSystemsContext.DebugContext.DebugBulletSimulation)
                {
                    parameters.ResultBuilder.AddSourceResult(new BulletDistributionDebugCalculationResult(parameters.Source, bulletPos, mHitFieldColor, MarkerType.Field));
                }
            }
        }

        private IntVector2D CalculateBulletDeviation(EntityCalculationParameters parameters)
        {
            var listOfWeightItems = parameters.WeightedBulletDistributionArea;
            if (listOfWeightItems.Count > 0)
            {
                var tempVector = parameters.RandomNumberGenerator.SelectRandomItemFromWeightedList(listOfWeightItems);
                // Removing the drawn cell means later bullets drawing from the same list cannot
                // land there again. Find returns the first entry with that cell, so a cell listed
                // twice can still be drawn once more.
                listOfWeightItems.Remove(listOfWeightItems.Find(a => a.Item.Equals(tempVector)));
                return tempVector;
            }
            return IntVector2D.Zero;
        }
    }
}
