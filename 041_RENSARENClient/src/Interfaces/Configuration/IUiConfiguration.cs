/*
 * Holds UI configuration values. Colours use the shared VisualGameworld Color through an alias,
 * which is needed because UnityEngine, also imported, has its own Color and an unqualified name
 * would be ambiguous. Offsets use Unity's Vector3, and most timings are floats. Most members are
 * get-only. MatchmakingTimeInSeconds, the league colours, the three button configs, Achievements,
 * ShellWindowTime and PaymentModel also have setters.
 */
using System;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;
using UnityEngine;
using Color = RENSAREN.ServerClientCommons.Interfaces.VisualGameworld.Color;

namespace RENSAREN.Client.Interfaces.Configuration
{
    public interface IUiConfiguration
    {
        Color NewShopitemGlowcolor { get; }
        Color UnseenItemGlowcolor { get; }
        Color FriendColor { get; }
        Color FoeColor { get; }
        Color DisabledColor { get; }
        Color AetherColor { get; }
        Color HighlightFriendColor { get; }
        Color HighlightFoeColor { get; }
        Color HighlightAetherColor { get; }
        Color DamageColor { get; }
        Color HealColor { get; }
        Color SepiaColor { get; }
        Color SepiaDarkColor { get; }
        float MouseEnterAlpha { get; }
        float MouseLeaveAlpha { get; }
        Vector3 CharacterInfoOffset { get; }
        float SceneAnchorZOffset { get; }
        float SystemMessageDisplayTime { get; }
        [Obsolete("Remove after new loadout is complete")]
        bool UseNewLoadout { get; }
        /// <summary>
        /// This is a settable int count of seconds, unlike the float timing values around it.
        /// </summary>
        int MatchmakingTimeInSeconds { get; set; }
        Color ButtonDisabledColor { get; }
        Color ButtonYesColor { get; }
        Color ButtonNoColor { get; }
        Color TextEnabledColor { get; }
        Color TextDisabledColor { get; }
        Color BeigeColor { get; }
        Color PlayerBarGrey { get; }
        float RankDeterminationWaitTime { get; }
        Color LeagueOwnPlayerBackgroundColor { get; set; }
        Color LeagueOwnPlayerFontColor { get; set; }
        Color LeagueDefaultFontColor { get; set; }
        /// <summary>
        /// Button styling is grouped into UIButtonConfig objects for the soft-currency,
        /// hard-currency and info buttons, and each can be replaced through its setter.
        /// </summary>
        UIButtonConfig SoftCurrencyButton { get; set; }
        UIButtonConfig HardCurrencyButton { get; set; }
        UIButtonConfig InfoButton { get; set; }
        /// <summary>
        /// Achievement styling is also grouped in one settable AchievementsConfig, separate from
        /// the individual achievement colours declared further down.
        /// </summary>
        AchievementsConfig Achievements { get; set; }
        /// <summary>
        /// Captain panel and chat bubble offsets come in own and opponent pairs.
        /// </summary>
        Vector3 OwnCaptainPanelOffset { get; }
        Vector3 OpponentCaptainPanelOffset { get; }
        Vector3 OwnCaptainPanelChatBubbleOffset { get; }
        Vector3 OpponentCaptainPanelChatBubbleOffset { get; }
        float ChatBubbleTimeout { get; }
        int DefaultMasterImageId { get; }
        /// <summary>
        /// Text has affordable and not-affordable colours. Backgrounds have separate HC and SC
        /// affordable colours but share one not-affordable colour.
        /// </summary>
        Color AffordableTextColor { get; }
        Color NotAffordableTextColor { get; }
        Color AffordableHCBackgroundColor { get; }
        Color AffordableSCBackgroundColor{ get; }
        Color NotAffordableBackgroundColor { get; }
        Color PaperColor { get; }
        Color ProgressStarActive { get; }
        Color DesatBackgroundColor { get; }
        Color White128 { get; }
        Color AchievementBackgroundActive { get; }
        Color AchievementBorderActive { get; }
        Color AchievementBackgroundInactive { get; }
        Color AchievementBorderInactive { get; }
        Color DailyQuestEntryTitleColor { get; }
        float LoadingScreenProgressDisplayOffset { get; }
        float ShellWindowTime { get; set; }
        string PaymentModel { get; set; }
        bool DisableCouponButton { get; }
    }
}
