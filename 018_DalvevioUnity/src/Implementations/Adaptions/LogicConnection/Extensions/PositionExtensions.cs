/*
 * Translates popup placement between the logic-layer Position enum and NGUI's
 * UIPopupList.Position, matching Auto, Above and Below by name in both directions.
 */
using System;
using Position = Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Enums.Position;

namespace Dalvevio.Unity.Implementations.Adaptions.LogicConnection.Extensions
{
    public static class PositionExtensions
    {
        public static UIPopupList.Position ToUIPopupListPosition( this Position position )
        {
            switch ( position )
            {
                case Position.Auto:
                    return UIPopupList.Position.Auto;
                case Position.Above:
                    return UIPopupList.Position.Above;
                case Position.Below:
                    return UIPopupList.Position.Below;
                // Any other value, such as an integer cast to the enum, throws
                // ArgumentOutOfRangeException naming the parameter and carrying the bad value.
                default:
                    throw new ArgumentOutOfRangeException( "position", position, "Unknown Position enum value." );
            }
        }

        public static Position ToPosition( this UIPopupList.Position position )
        {
            switch ( position )
            {
                case UIPopupList.Position.Auto:
                    return Position.Auto;
                case UIPopupList.Position.Above:
                    return Position.Above;
                case UIPopupList.Position.Below:
                    return Position.Below;
                // Same rule in reverse: an unmatched UIPopupList value throws instead of falling
                // back to a default.
                default:
                    throw new ArgumentOutOfRangeException( "position", position, "Unknown UIPopupList.Position enum value." );
            }
        }
    }
}
