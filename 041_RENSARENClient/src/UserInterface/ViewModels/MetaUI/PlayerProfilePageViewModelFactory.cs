/*
 * Creates profile pages that all share the factory's page size, so each new page starts empty with
 * that capacity.
 */
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;

namespace RENSAREN.Client.UserInterface.ViewModels.MetaUI
{
    public class PlayerProfilePageViewModelFactory : IPlayerProfilePageViewModelFactory
    {
        private readonly int mPageSize;

        public PlayerProfilePageViewModelFactory(int pageSize)
        {
            mPageSize = pageSize;
        }

        public IPlayerProfilePageViewModel CreatePage()
        {
            return new PlayerProfilePageViewModel(mPageSize);
        }
    }
}
