/*
 * Range falloff component for damage. Its only state is the inherited RangeThresholds.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    /// <summary>
    /// DamageRangeFalloffComponent is used to calculate damage reduction by distance.
    /// </summary>
    public class DamageRangeFalloffComponent : ARangeFalloffComponent
    {
        [UsedImplicitly]
        public DamageRangeFalloffComponent()
        {
        }

        public override object Instantiate()
        {
            // Assigns the template's RangeThresholds to the new instance and sets nothing else.
            return new DamageRangeFalloffComponent
            {
                RangeThresholds = this.RangeThresholds
            };
        }
    }
}
