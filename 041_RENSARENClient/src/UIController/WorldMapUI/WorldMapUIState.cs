/*
 * A world-map UI state with no behaviour of its own; the caller supplies its name.
 */
using RENSAREN.Client.ViewModels;

namespace RENSAREN.Client.UIController.WorldMapUI
{
    public class WorldMapUIState : AWorldMapUIState
    {
        public WorldMapUIState(IWorldMapViewModel worldMapViewModel, string name) : base(worldMapViewModel, name)
        {
        }
    }
}
