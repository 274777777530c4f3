/*
 * Component that shows or hides a target GameObject depending on how an incoming status value
 * compares with a fixed threshold. Each update runs the comparison chosen by Operator and passes
 * the boolean result to Target.SetActive.
 */
using System;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using RENSAREN.Core.Compatibility.Coverage;
using UnityEngine;

namespace RENSAREN.UnityCommons.Gameplay
{
    [AddComponentMenu("ShadowrunOnline/Gameworld Status Value Threshold")]
    [UsedImplicitly]
    [IgnoreForCoverage]
    public class GameworldStatusValueThreshold : AGameworldStatusValueObserverComponent
    {
       [UsedImplicitly]
        public TresholdComparisonOperator Operator;

       [UsedImplicitly]
        public int StatusValueId;

       [UsedImplicitly]
        public GameObject Target;

       [UsedImplicitly]
        public int Threshold;

        /// <summary>
        /// Comparison picked from Operator on the first update and reused afterwards, so changing
        /// Operator later has no effect on this instance.
        /// </summary>
        private Func<int, int, bool> mOperation;

        public override int GameworldStatusValueId
        {
            get { return StatusValueId; }
        }

        private Func<int, int, bool> SelectComparisonStrategy()
        {
            switch (this.Operator)
            {
                case TresholdComparisonOperator.GreatherOrEqual:
                    return (a, b) => a >= b;
                case TresholdComparisonOperator.Equal:
                    return (a, b) => a == b;
                case TresholdComparisonOperator.SmallerOrEqual:
                    return (a, b) => a <= b;
                default:
                    // Any Operator value outside the three handled cases makes the first
                    // UpdateStatusValue call throw.
                    throw new ArgumentOutOfRangeException();
            }
        }

        public override void UpdateStatusValue(int newValue)
        {
            if (mOperation == null)
            {
                this.mOperation = SelectComparisonStrategy();
            }

            // The incoming value is the left operand. With GreatherOrEqual and Threshold 5, a
            // value of 7 gives true and activates Target, while 4 gives false and deactivates it.
            var comparisonResult = this.mOperation(newValue, this.Threshold);

            this.Target.SetActive(comparisonResult);
        }
    }
}
