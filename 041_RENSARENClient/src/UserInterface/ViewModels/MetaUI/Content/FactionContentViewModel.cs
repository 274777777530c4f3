using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

namespace RENSAREN.Client.UserInterface.ViewModels.MetaUI.Content
{
    /// <summary>
    /// View model of the faction a character or ship belongs to. It keeps no copy: every property
    /// reads and writes the faction's static data, so a new instance per access shows the same
    /// values.
    /// </summary>
    public class FactionContentViewModel : IFactionContentViewModel
    {
        private readonly IFactionData mFactionData;

        public FactionContentViewModel(IFactionData factionData)
        {
            mFactionData = factionData;
        }

        public string Icon
        {
            get { return mFactionData.Icon; }
            set { mFactionData.Icon = value; }
        }

        public string Name
        {
            get { return mFactionData.Name; }
            set { mFactionData.Name = value; }
        }

        public string Description
        {
            get { return mFactionData.Description; }
            set { mFactionData.Description = value; }
        }
    }
}
