/*
 * Converts between the two clipping enums by numeric cast, so each member maps to the member with
 * the same underlying value in the other enum.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Enums;
using Dalvevio.Unity.NGUI.Internal;

namespace Dalvevio.Unity.Implementations.Adaptions.LogicConnection.Extensions
{
    public static class ClippingTypeExtensions
    {
        public static UIDrawCall.Clipping ToUIDrawCallClipping(this Clipping clipping)
        {
            return (UIDrawCall.Clipping) clipping;

        }

        public static Clipping ToClipping(this UIDrawCall.Clipping clipping)
        {
            return (Clipping)clipping;
        }
    }
}
