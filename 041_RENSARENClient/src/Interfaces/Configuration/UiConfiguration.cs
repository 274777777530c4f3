/*
 * Holds user-interface settings as plain auto-properties behind IUiConfiguration, with no logic,
 * validation or defaults of its own. Every value is whatever the code that builds the object
 * assigns. Unassigned ones keep the C# defaults: 0 for numbers, false for bools and null for
 * reference types.
 */
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;
using UnityEngine;
using Color = RENSAREN.ServerClientCommons.Interfaces.VisualGameworld.Color;

namespace RENSAREN.Client.Interfaces.Configuration
{
    public class UiConfiguration : IUiConfiguration
    {
        /// <summary>
        /// No relation among ManualHeight, MinHeight and MaxHeight is enforced here, so a MinHeight
        /// above MaxHeight is stored exactly as given.
        /// </summary>
        public int ManualHeight { get; set; }

        public int MinHeight { get; set; }

        public int MaxHeight { get; set; }

        public Color NewShopitemGlowcolor { get; set; }

        public Color UnseenItemGlowcolor { get; set; }

        public Color FriendColor { get; set; }

        public Color FoeColor { get; set; }

        public Color AetherColor { get; set; }

        public Color DisabledColor { get; set; }

        public Color LeagueOwnPlayerBackgroundColor { get; set; }

        public Color LeagueOwnPlayerFontColor { get; set; }

        public Color LeagueDefaultFontColor { get; set; }

        public Color HighlightFriendColor { get; set; }

        public Color HighlightFoeColor { get; set; }

        public Color HighlightAetherColor { get; set; }

        public Color DamageColor { get; set; }

        public Color HealColor { get; set; }
        
        public Color SepiaColor { get; set; }

        public Color SepiaDarkColor { get; set; }

        /// <summary>
        /// Both alpha values are stored unclamped; any range check is left to the code that applies
        /// them.
        /// </summary>
        public float MouseEnterAlpha { get; set; }

        public float MouseLeaveAlpha { get; set; }

        public Vector3 CharacterInfoOffset { get; set; }

        public float SceneAnchorZOffset { get; set; }

        public float SystemMessageDisplayTime { get; set; }

        public UIRoot.Scaling Scaling { get; set; }

        /// <summary>
        /// The Obsolete attribute makes the compiler warn at every use of UseNewLoadout without
        /// changing how it is read or written.
        /// </summary>
        [System.Obsolete("Remove after new loadout is complete")]
        public bool UseNewLoadout { get; set; }

        public int MatchmakingTimeInSeconds { get; set; }

        public Color ButtonDisabledColor { get; set; }
        public Color ButtonYesColor { get; set; }
        public Color ButtonNoColor { get; set; }
        public Color TextEnabledColor { get; set; }
        public Color TextDisabledColor { get; set; }
        public Color BeigeColor { get; set; }
        public Color PlayerBarGrey { get; set; }
        public Color AffordableTextColor { get; set; }
        public Color NotAffordableTextColor { get; set; }
        public Color AffordableHCBackgroundColor { get; set; }
        public Color AffordableSCBackgroundColor { get; set; }
        public Color NotAffordableBackgroundColor { get; set; }
        public Color AchievementBackgroundActive { get; set; }
        public Color AchievementBorderActive { get; set; }
        public Color AchievementBackgroundInactive { get; set; }
        public Color AchievementBorderInactive { get; set; }
        public Color DailyQuestEntryTitleColor { get; set; }
        public Color PaperColor { get; set; }
        public Color ProgressStarActive { get; set; }
        public Color DesatBackgroundColor { get; set; }
        public Color White128 { get; set; }

        public float ShellWindowTime { get; set; }

        /// <summary>
        /// PaymentModel is a free string that nothing here restricts to known values, and it stays
        /// null until set.
        /// </summary>
        public string PaymentModel { get; set; }

        public float RankDeterminationWaitTime { get; set; }

        /// <summary>
        /// No instance of these nested configuration objects is created here, so readers get only
        /// what the builder assigned.
        /// </summary>
        public UIButtonConfig SoftCurrencyButton { get; set; }
        public UIButtonConfig HardCurrencyButton { get; set; }
        public UIButtonConfig InfoButton { get; set; }
        public AchievementsConfig Achievements { get; set; }
        public Vector3 OwnCaptainPanelOffset { get; set; }
        public Vector3 OpponentCaptainPanelOffset { get; set; }
        public Vector3 OwnCaptainPanelChatBubbleOffset { get; set; }
        public Vector3 OpponentCaptainPanelChatBubbleOffset { get; set; }
        public float ChatBubbleTimeout { get; set; }
        public int DefaultMasterImageId { get; set; }
        public float LoadingScreenProgressDisplayOffset { get; set; }
        /// <summary>
        /// DisableCouponButton stays false when nothing sets it.
        /// </summary>
        public bool DisableCouponButton { get; set; }
    }
}
