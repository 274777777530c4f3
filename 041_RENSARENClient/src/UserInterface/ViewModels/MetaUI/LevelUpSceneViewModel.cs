/*
 * Presents a level-up scene by exposing read-only values from three sources: level, experience and
 * aether shell data from the level-up context, the next-level preview from the presentation data,
 * and the soft-currency amount from the delayed-reward repository. The soft-currency reward is
 * stored under the "LevelUpReward" key, and both SoftCurrencyReward and ApplySoftCurrencyReward
 * use that key. The two Apply methods pass the account reward visitor to the repository's
 * ApplyAndDelete calls. The animation-finished and close callbacks come in through the constructor
 * and are exposed as they are; this class never invokes either of them.
 */
using System;
using System.Linq;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.MissionEnd;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;
using RENSAREN.Client.Interfaces.UserInterface.LevelUpScene;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using Dalvevio.Core.Compatibility.AoT;

namespace RENSAREN.Client.UserInterface.ViewModels.MetaUI
{
    public class LevelUpSceneViewModel : ILevelUpSceneViewModel, IDisposable
    {
        /// <summary>
        /// Visitor passed to every ApplyAndDelete call so the repository can apply the stored
        /// reward entries to the account.
        /// </summary>
        private readonly IAccountMetaDataRewardVisitor mAccountMetaDataRewardVisitor;

        private readonly IDelayedRewardRepository mDelayedRewardRepository;
        private readonly IAccountMetaDataViewModel mAccountMetaDataViewModel;
        private readonly ILevelUpContext mLevelUpContext;
        private readonly IPlayerViewModel mPlayerViewModel;
        private readonly IClientMasterImageViewModel mMasterImageViewModel;
        private readonly ILevelPresentationData mPresentationDataNextLevel;
        /// <summary>
        /// Exposed unchanged through FinishedAnimationCallback and never invoked inside this class.
        /// </summary>
        private readonly Action mFinishedAnimationCallback;

        public LevelUpSceneViewModel(
            IAccountMetaDataRewardVisitor accountMetaDataRewardVisitor,
            IDelayedRewardRepository delayedRewardRepository,
            IAccountMetaDataViewModel accountMetaDataViewModel,
            IPlayerViewModel playerViewModel,
            IClientMasterImageViewModel masterImageViewModel,
            ILevelUpContext levelUpContext,
            ILevelPresentationData presentationDataNextLevel,
            Action finishedAnimationCallback,
            Action<ILevelUpScene> onCloseCallback)
        {
            this.mFinishedAnimationCallback = finishedAnimationCallback;
            this.mPresentationDataNextLevel = presentationDataNextLevel;
            this.mMasterImageViewModel = masterImageViewModel;
            this.mPlayerViewModel = playerViewModel;
            this.mAccountMetaDataRewardVisitor = accountMetaDataRewardVisitor;
            this.mAccountMetaDataViewModel = accountMetaDataViewModel;
            this.mDelayedRewardRepository = delayedRewardRepository;
            this.mLevelUpContext = levelUpContext;

            // Set only here because the setter is private, so the close callback stays the same
            // for the whole life of the view model.
            this.OnCloseCallback = onCloseCallback;
        }

        public Action FinishedAnimationCallback
        {
            get
            {
                return this.mFinishedAnimationCallback;
            }
        }

        public string AetherShellIcon
        {
            get
            {
                return this.mLevelUpContext.AetherShellIcon;
            }
        }

        public int AetherShellAmount
        {
            get
            {
                return this.mLevelUpContext.AetherShellAmount;
            }
        }

        public string AetherShellName
        {
            get
            {
                return this.mLevelUpContext.AetherShellName;
            }
        }

        public long SoftCurrencyReward
        {
            get
            {
                // Single throws unless the "LevelUpReward" lookup yields exactly one soft-currency
                // entry, so a missing or duplicated entry makes this getter throw instead of
                // returning zero.
                return this.mDelayedRewardRepository.DelayedRewards.Get<ISoftCurrencyReward>("LevelUpReward").Single().SoftCurrencyRewardValue;
            }
        }

        public string UpcomingTextText
        {
            get
            {
                return this.mPresentationDataNextLevel.NextUpcomingText;
            }
        }

        public string UpcomingIconTexture
        {
            get
            {
                return this.mPresentationDataNextLevel.NextUpcomingIcon;
            }
        }

        public IPlayerViewModel PlayerViewModel
        {
            get
            {
                return this.mPlayerViewModel;
            }
        }

        public IClientMasterImageViewModel MasterImageViewModel
        {
            get
            {
                return this.mMasterImageViewModel;
            }
        }

        public void ApplySoftCurrencyReward()
        {
            // Uses the same "LevelUpReward" key that SoftCurrencyReward reads, so the amount
            // applied here matches the amount shown.
            this.mDelayedRewardRepository.DelayedRewards.ApplyAndDelete<ISoftCurrencyReward>(
                this.mAccountMetaDataRewardVisitor, 
                "LevelUpReward");
        }

        public void ApplyAetherShellReward()
        {
            // No key is passed, unlike the soft-currency call, so this goes through the
            // repository's unkeyed overload.
            this.mDelayedRewardRepository.DelayedRewards.ApplyAndDelete<IAetherShellReward>(
                this.mAccountMetaDataRewardVisitor);
        }

        public bool HasReward()
        {
            // Uses the unkeyed Get overload, unlike SoftCurrencyReward, so a true result does not
            // on its own show that the "LevelUpReward" entry exists for that getter's Single call.
            return this.mDelayedRewardRepository.DelayedRewards.Get<ISoftCurrencyReward>()
                                               .AnyAotCompatible();
        }

        public int OldLevel
        {
            get
            {
                return this.mLevelUpContext.OldLevel;
            }
        }

        public int NewLevel
        {
            get
            {
                return this.mLevelUpContext.NewLevel;
            }
        }

        public float OldExperienceRelative
        {
            get
            {
                // The float cast forces floating-point division, and the zero guard returns 0
                // instead of dividing by zero. For example, 150 of 600 gives 0.25. The result is
                // not clamped, so 700 of 600 gives about 1.17.
                return this.mLevelUpContext.OldExperienceRequired != 0 
                    ? (this.mLevelUpContext.OldExperience / 
                       (float)this.mLevelUpContext.OldExperienceRequired)
                    : 0;
            }
        }

        public float NewExperienceRelative
        {
            get
            {
                // Uses the same guarded ratio as OldExperienceRelative, applied to the
                // post-level-up values. For example, 0 of 800 gives 0, and a required value of 0
                // also gives 0.
                return this.mLevelUpContext.NewExperienceRequired != 0
                    ? (this.mLevelUpContext.NewExperience /
                        (float) this.mLevelUpContext.NewExperienceRequired)
                    : 0;
            }
        }

        /// <summary>
        /// Releases nothing, because the class holds no subscriptions or owned resources.
        /// </summary>
        public void Dispose()
        {
        }

        public Action<ILevelUpScene> OnCloseCallback
        {
            get; private set;
        }

        public IAccountMetaDataViewModel AccountMetaDataViewModel
        {
            get
            {
                return this.mAccountMetaDataViewModel;
            }
        }
    }
}
