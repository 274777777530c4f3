/*
 * Feeds the level-up scene fixed values from a preset instead of live account data, so the scene
 * can be shown and tuned on its own. A serializable LevelUpDataSceneData is passed to
 * FakeLevelUpSceneViewModel. That view model copies the level and experience numbers into a
 * LevelUpContext and hands the same data object to small fake player, master image and account
 * view models. The scene reads everything back through the ILevelUpSceneViewModel members. What it
 * shows changes only if that data object or the context is replaced.
 */
using System;

using Dalvevio.Unity.NGUI.DataBinding;

using RENSAREN.Client.Interfaces.UserInterface.LevelUpScene;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using RENSAREN.ServerClientCommons.Metagameplay;
using RENSAREN.ServerClientCommons.Metagameplay.Progression;

namespace RENSAREN.Client.UserInterface.WindowTesting
{
    /// <summary>
    /// The values are public fields rather than properties because Unity serializes fields of a
    /// [Serializable] class for the inspector, not properties. The whole object is shared with
    /// every fake built from it.
    /// </summary>
    [Serializable]
    public class LevelUpDataSceneData
    {
        /// <summary>
        /// The Old values describe the bar before the level-up. OldExperience over
        /// OldExperienceRequired gives its fill, which OldExperienceRelative reads back.
        /// </summary>
        public int                        OldLevel;
        public int                        OldExperience;
        public int                        OldExperienceRequired;

        public int                        NewLevel;
        public int                        NewExperience;
        public int                        NewExperienceRequired;

        public bool                       HasReward;
        public int                        SoftCurrency;
        public string                     DisplayName;
        public string                     MasterImagePath;
        public int                        SoftCurrencyReward;

        public string                     AetherShellIcon;
        public int                        AetherShellAmount;
        public string                     AetherShellName;

        public string                     UpcomingTextText;
        public string                     UpcomingIconTexture;
    }

    class FakeLevelUpSceneViewModel : ILevelUpSceneViewModel
    {
        /// <summary>
        /// Every fake is built from the same data object, so they all read one preset.
        /// </summary>
        public FakeLevelUpSceneViewModel(LevelUpDataSceneData data)
        {
            mData = data;
            mFakePlayerViewModel = new FakePlayerViewModel(mData.DisplayName);
            mFakeAccountMetaDataController = new FakeAccountMetaDataController(mData);
            mFakeMasterImageViewModel = new FakeMasterImageViewModel(mData);
            // The level and experience properties below read this context, not mData. Assigning a
            // new context through the public setter changes what they report.
            LevelUpContext = new LevelUpContext
            {
                    NewExperience = data.NewExperience,
                    NewExperienceRequired = data.NewExperienceRequired,
                    NewLevel = data.NewLevel,
                    OldExperience = data.OldExperience,
                    OldExperienceRequired = data.OldExperienceRequired,
                    OldLevel = data.OldLevel
            };
            // HasReward is copied once here, so later edits to the data object do not change what
            // HasReward() returns.
            mHasReward = data.HasReward;

            // A no-op default, so invoking the close callback before anyone assigns one does
            // nothing instead of throwing.
            OnCloseCallback = scene => { };
        }


        public void Dispose()
        {
        }

        public ILevelUpContext LevelUpContext { get; set; }
        public Action<ILevelUpScene> OnCloseCallback { get; set; }

        public void ApplySoftCurrencyReward()
        {
            // Passes straight to the account fake, which holds the same data object.
            mFakeAccountMetaDataController.ApplySoftCurrencyReward();
        }

        public void ApplyAetherShellReward()
        {
            
        }

        public int OldLevel { get { return LevelUpContext.OldLevel; } }
        public int NewLevel { get { return LevelUpContext.NewLevel; } }
        /// <summary>
        /// Casting to float before dividing keeps the fraction: 30 of 120 gives 0.25, where integer
        /// division would give 0. A required value of 0 yields Infinity or NaN under float rules.
        /// </summary>
        public float OldExperienceRelative { get { return (float) LevelUpContext.OldExperience / LevelUpContext.OldExperienceRequired; } }
        public float NewExperienceRelative { get { return (float) LevelUpContext.NewExperience / LevelUpContext.NewExperienceRequired; } }

        public IPlayerViewModel PlayerViewModel { get { return mFakePlayerViewModel; } }
        public IClientMasterImageViewModel MasterImageViewModel { get { return mFakeMasterImageViewModel; } }
        public IAccountMetaDataViewModel AccountMetaDataViewModel { get { return mFakeAccountMetaDataController; } }

        public string AetherShellIcon { get { return mData.AetherShellIcon; } }
        public int AetherShellAmount { get { return mData.AetherShellAmount; } }
        public string AetherShellName { get { return mData.AetherShellName; } }

        /// <summary>
        /// The int field widens to the long the interface asks for.
        /// </summary>
        public long SoftCurrencyReward { get { return mData.SoftCurrencyReward; } }

        public string UpcomingTextText { get { return mData.UpcomingTextText; } }

        public string UpcomingIconTexture { get { return mData.UpcomingIconTexture; } }
        /// <summary>
        /// Each read returns a new empty delegate, so reporting the animation as finished has no
        /// effect.
        /// </summary>
        public Action FinishedAnimationCallback { get { return () => {}; } }
        public bool HasReward()
        {
            return mHasReward;
        }

        private readonly bool mHasReward;
        private readonly LevelUpDataSceneData mData;
        private readonly FakePlayerViewModel mFakePlayerViewModel;
        private readonly FakeAccountMetaDataController mFakeAccountMetaDataController;
        private readonly FakeMasterImageViewModel mFakeMasterImageViewModel;
    }

    partial class FakeMasterImageViewModel : IClientMasterImageViewModel
    {
        public FakeMasterImageViewModel(LevelUpDataSceneData data)
        {
            mDataImagePath = data.MasterImagePath;
            // The observable starts at the data's path, and each method below sets it back to that
            // same path.
            mMasterImagePath = new ObservableString(data.MasterImagePath);
        }

        public IObservableValue<string> MasterImagePath { get { return mMasterImagePath; } }

        // The tester knows only the image of its data, so every image id shows that one.
        public void SetMasterImage(long imageId) { mMasterImagePath.Value = mDataImagePath; }

        public void RefreshMasterImage() { mMasterImagePath.Value = mDataImagePath; }

        public void SetDefaultMasterImage() { mMasterImagePath.Value = mDataImagePath; }

        private readonly string mDataImagePath;
        private readonly ObservableString mMasterImagePath;
    }

    partial class FakePlayerViewModel : IPlayerViewModel
    {
        public FakePlayerViewModel(string displayName)
        {
            mDisplayName = new ObservableString(displayName);
            // Hard currency gets a fresh observable here and is not set anywhere in this class.
            HardCurrencyBalance = new ObservableInt();
        }

        public IObservableValue<string> DisplayName { get { return mDisplayName; } }

        public IObservableValue<int> HardCurrencyBalance { get; private set; }

        // A tester's player takes part in no league season.
        public IPlayerSeasonViewModel PlayerSeasonViewModel { get; private set; }

        private readonly IObservableValue<string> mDisplayName;
    }
}
