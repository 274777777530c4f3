/*
 * Converts keyboard types between the logic-layer enum and NGUI's UIInput enum by a plain numeric
 * cast. No range check is made, so members pair up only where both enums give them equal numbers.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Enums;

namespace Dalvevio.Unity.Implementations.Adaptions.LogicConnection.Extensions
{
    public static class KeyboardTypeExtensions
    {
        public static UIInput.KeyboardType ToUIInputKeyboardType( this KeyboardType keyboardType )
        {
            return ( UIInput.KeyboardType )keyboardType;
        }

        public static KeyboardType ToKeyboardType( this UIInput.KeyboardType keyboardType )
        {
            return ( KeyboardType )keyboardType;
        }
    }
}
