/*
 * Exposes a map's display name and icon to league screens, reading them from the map presentation
 * data on each access.
 */
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Leagues;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;

namespace RENSAREN.Client.UserInterface.ViewModels.MetaUI.Leagues
{
    public class LeagueMapViewModel : ILeagueMapViewModel
    {
        private readonly IMapPresentationData mMapData;

        public LeagueMapViewModel(IMapPresentationData mapData)
        {
            mMapData = mapData;
        }

        public string Name { get { return mMapData.DisplayName; } }
        public string Icon { get { return mMapData.Icon; } }
    }
}
