/*
 * Exposes one IVisualizationItemFactory through a read-only property.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld
{
    public interface IVisualizationItemFactoryProvider
    {
        IVisualizationItemFactory VisualizationItemFactory { get; }
    }
}
