/*
 * Specializes the equality check for IntVector2D, taking the expected position in its only
 * constructor.
 */
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing.Verification
{
    public class IntVector2DEqualsVerification : EqualsVerification<IntVector2D>
    {
        public IntVector2DEqualsVerification(IntVector2D expected) : base(expected) {}
    }
}
