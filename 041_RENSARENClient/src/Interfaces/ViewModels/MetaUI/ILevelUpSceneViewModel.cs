/*
 * Disposable level-up scene model. It holds the old and new level and relative experience, and
 * soft currency and aether shell rewards with Apply calls and a HasReward check. It also provides
 * display data for the upcoming unlock, the player, master image and account models, and callbacks
 * for closing the scene and for finished animation.
 */
using System;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.UserInterface.LevelUpScene;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;

namespace RENSAREN.Client.Interfaces.ViewModels.MetaUI
{
    public interface ILevelUpSceneViewModel : IDisposable
    {
        Action<ILevelUpScene> OnCloseCallback { get; }

        void ApplySoftCurrencyReward();
        void ApplyAetherShellReward();
        int OldLevel { get; }
        int NewLevel { get; }
        float OldExperienceRelative { get; }
        float NewExperienceRelative { get; }
        IPlayerViewModel PlayerViewModel { get; }
        IClientMasterImageViewModel MasterImageViewModel { get; }
        IAccountMetaDataViewModel AccountMetaDataViewModel { get; }
        string AetherShellIcon { get; }
        int AetherShellAmount { get; }
        string AetherShellName { get; }
        long SoftCurrencyReward { get; }
        string UpcomingTextText { get; }
        string UpcomingIconTexture { get; }
        Action FinishedAnimationCallback { get; }
        bool HasReward();
    }
}
