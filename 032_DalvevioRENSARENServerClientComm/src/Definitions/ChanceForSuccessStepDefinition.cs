/*
 * Plain data record that pairs a minimum hit chance with a success chance and a color.
 */
using RENSAREN.Core.Compatibility;

namespace Dalvevio.RENSAREN.ServerClientCommons.Definitions {
    public class ChanceForSuccessStepDefinition {
        public float MinChanceToHit { get; set; }

        public float ChanceForSuccess { get; set; }

        public Color Color { get; set; }
    }
}
