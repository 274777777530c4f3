/*
 * Bundles a cover object, a grid view direction and the allowed peeks as read-only properties.
 */
using RENSAREN.Core.Compatibility.Math;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Cover
{
    public interface ICoverType
    {
        ICover Cover { get; }

        IntVector2D ViewDirection { get; }

        PeekData AllowedPeeks { get; }
    }
}
