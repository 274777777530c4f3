/*
 * Exposes a combat player's avatar image and display name to the combat UI, using the player info
 * it was built from.
 */
using Dalvevio.Unity.NGUI.DataBinding;
using Dalvevio.Unity.LocalizationManagment;
using RENSAREN.Client.Interfaces.ViewModels.CombatUi;
using RENSAREN.Client.Interfaces.Mission.Player;

namespace RENSAREN.Client.UserInterface.ViewModels.CombatUI
{
    public class CombatPlayerViewModel : ICombatPlayerViewModel
    {
        private readonly IClientPlayerInfo mInfo;
        private readonly IObservableVariable<string> mMasterImage;

        public CombatPlayerViewModel(IClientPlayerInfo info)
        {
            mInfo = info;
            // The avatar icon is read once, in the constructor, to set the starting value of the
            // observable.
            mMasterImage = new ObservableString(info.AvatarIcon);
        }

        public IObservableValue<string> MasterImage
        {
            get { return mMasterImage; }
        }

        public string Name
        {
            get
            {
                // Human player names are shown as they are; for other players, the name is passed
                // to the localization manager for translation.
                return mInfo.IsHumanPlayer ?
                    mInfo.Name :
                    LocalizationManager.Instance.TranslateText(mInfo.Name);
            }
        }
    }
}
