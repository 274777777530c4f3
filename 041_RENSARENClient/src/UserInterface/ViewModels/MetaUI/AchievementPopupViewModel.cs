/*
 * Copies an achievement's presentation data and optional cash reward into read-only strings for an
 * achievement popup. Every property is set once in the constructor and never changes afterwards.
 */
using System.Globalization;
using RENSAREN.Client.Interfaces.Metagameplay;
using RENSAREN.Client.Interfaces.ViewModels;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

namespace RENSAREN.Client.UserInterface.ViewModels.MetaUI
{
    public class AchievementPopupViewModel : IAchievementPopupViewModel
    {
        public bool IsMetaAchievement { get; private set; }

        public string IconTexturePath { get; private set; }

        public string Description { get; private set; }

        public string Title { get; private set; }

        public string CashReward { get; private set; }

        public string UnlockDescription { get; private set; }
        public string UnlockIcon { get; private set; }

        public AchievementPopupViewModel(AchievementPresentationData presentationData, ProgressionRewardData reward, bool isMetaAchievement)
        {
            IsMetaAchievement = isMetaAchievement;
            IconTexturePath = presentationData.Icon;
            Title = presentationData.Title;
            Description = presentationData.Description;
            UnlockDescription = presentationData.UnlockDescription;
            UnlockIcon = presentationData.UnlockIcon;
            // CashReward stays null unless both the reward and its soft-currency data are present,
            // so the view must handle a null value.
            if (reward != null && reward.SoftCurrencyRewardData != null)
            {
                // The invariant culture makes the number format independent of the device locale.
                // For example, a value of 1500 becomes "1500" with no group separator.
                CashReward = reward.SoftCurrencyRewardData.SoftCurrencyValue.ToString(CultureInfo.InvariantCulture);
            }
        }
    }
}
