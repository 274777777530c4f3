/*
 * Wraps MovementDependingCostsPreview: before each check or cost lookup it copies the two
 * configurable properties into the preview, then forwards the call. DeductFrom turns the preview's
 * cost into an actual deduction and rejects a missing cost.
 */
using System;
using Dalvevio.GameLogic.Framework;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityCalculations;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TriggerActivity;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using UnityEngine;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Costs
{
    public class MovementDependingCosts : AnActivityCost, IBaseCost
    {
        readonly MovementDependingCostsPreview mPreview;

        public int AdditionalStandardActions { get; set; }

        public bool CanBeSelfTargeted { get; set; }

        public MovementDependingCosts()
        {
            // Property setters from an object initializer run after this constructor, so these
            // copies only see the defaults 0 and false; UpdatePreview brings the real values
            // across.
            mPreview = new MovementDependingCostsPreview
                       {
                               AdditionalStandardActions = AdditionalStandardActions,
                               CanBeSelfTargeted = CanBeSelfTargeted
                       };
        }

        public override bool CanBeAffordedBy(ActivityParameters context)
        {
            UpdatePreview();
            return mPreview.CanBeAffordedBy(context);
        }

        public override ActionCost GetActionCost(ActivityParameters context)
        {
            UpdatePreview();
            return mPreview.GetActionCosts(context);
        }

        public override void DeductFrom(ActivityParameters context)
        {
            var actionCost = GetActionCost(context);
            // A null cost from the preview raises InvalidOperationException here, whereas
            // StanceChangeCosts simply skips deduction in the same case.
            if (actionCost == null)
            {
                throw new InvalidOperationException("Cannot deduct costs for invalid path");
            }

            actionCost.DeductFrom(context);
        }

        /// <summary>
        /// Must run before every delegated call so property changes made after construction reach
        /// the preview.
        /// </summary>
        void UpdatePreview()
        {
            mPreview.AdditionalStandardActions = AdditionalStandardActions;
            mPreview.CanBeSelfTargeted = CanBeSelfTargeted;
        }
    }
}
