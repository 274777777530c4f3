/*
 * Converts sprite fill directions between the logic-layer enum and NGUI's UISprite enum, matching
 * members by name in a switch in each direction.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Enums;

namespace Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicConnectors.ContentComponents
{
    public static class FillDirectionExtensions
    {
        public static UISprite.FillDirection ToUISpriteFillDirection( this FillDirection fillDirection )
        {
            switch ( fillDirection )
            {
                case FillDirection.Horizontal:
                    return UISprite.FillDirection.Horizontal;
                case FillDirection.Vertical:
                    return UISprite.FillDirection.Vertical;
                case FillDirection.Radial90:
                    return UISprite.FillDirection.Radial90;
                case FillDirection.Radial180:
                    return UISprite.FillDirection.Radial180;
                // Radial360 and any value not listed, such as an undefined integer cast to the
                // enum, all become Radial360 rather than throwing.
                default:
                    return UISprite.FillDirection.Radial360;
            }
        }

        public static FillDirection ToFillDirection( this UISprite.FillDirection fillDirection )
        {
            switch ( fillDirection )
            {
                case UISprite.FillDirection.Horizontal:
                    return FillDirection.Horizontal;
                case UISprite.FillDirection.Vertical:
                    return FillDirection.Vertical;
                case UISprite.FillDirection.Radial90:
                    return FillDirection.Radial90;
                case UISprite.FillDirection.Radial180:
                    return FillDirection.Radial180;
                // Mirror of the fallback above: an unknown NGUI direction reads back as Radial360,
                // so a round trip does not preserve the original value.
                default:
                    return FillDirection.Radial360;
            }
        }
    }
}
