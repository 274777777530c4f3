/*
 * Extension methods on ICost that take an IComposite payer and return the result of the same-named
 * call on the cost with that payer.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility;
using Dalvevio.GameLogic.Effects;

namespace Dalvevio.GameLogic.Framework
{
    public static class CostExtensions
    {
        public static bool CanBeAffordedBy(this ICost self, IComposite payer)
        {
            return self.CanBeAffordedBy(payer);
        }

        public static IEnumerable<AnOperationFeedback> DeductFrom(this ICost self, IComposite payer)
        {
            return self.DeductFrom(payer);
        }
    }
}
