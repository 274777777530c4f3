/*
 * Pairs a cursor icon path with the hotspot point inside that icon.
 */
using RENSAREN.Core.Compatibility.Serialization;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions
{
    public class CursorConfiguration
    {
        public string IconPath { get; set; }
        public SerializableVector2 Hotspot { get; set; }
    }
}
