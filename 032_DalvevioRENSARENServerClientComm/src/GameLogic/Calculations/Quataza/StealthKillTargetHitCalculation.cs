/*
 * Contains only a parameterless constructor, has no behavior and derives from no base type.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class StealthKillTargetHitCalculation
    {
        [UsedImplicitly]
        public StealthKillTargetHitCalculation()
        {
        }
    }
}
