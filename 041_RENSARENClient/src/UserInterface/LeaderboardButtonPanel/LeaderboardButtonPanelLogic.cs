/*
 * Builds a main-menu panel that shows the player's league points and rank, plus a button that
 * opens the leaderboard. The constructor creates a logic wrapper for each element from its
 * hierarchy path, adds it to LogicElementList and makes it a child of the root panel. SetData must
 * then be called with the view models and UI context. It binds the two labels to observable season
 * values, recolors the stripes, the backgrounds and every button state from the current tier,
 * wires the click and the intro/outro tweens, starts both repositories and requests a fresh score.
 * Dispose releases the animations (when SetData created them), then the bindings, then the base.
 */
using System.Collections.Generic;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.NGUI.DataBinding;
using Dalvevio.Unity.LocalizationManagment;
using RENSAREN.Client.Interfaces.UserInterface.LeaderboardButtonPanel;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.Client.UserInterface.Animations;
using RENSAREN.Client.UserInterface.Utilities;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Leagues;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.LeaderboardButtonPanel
{
    public class LeaderboardButtonPanelLogic : AParsedUserInterfaceBase, ILeaderboardButtonPanel
    {
        public ILogicPanel LeaderboardButtonPanel { get; private set; }
        public ILogicSimpleTexture Background { get; private set; }
        public ILogicSprite ColoredStripeLeft { get; private set; }
        public ILogicSprite ColoredStripeRight { get; private set; }
        public ILogicSprite LeaguePointsBackground { get; private set; }
        public ILogicLabel LeaguePoints { get; private set; }
        public ILogicSprite LeagueRankingsBackground { get; private set; }
        public ILogicLabel LeagueRanking { get; private set; }
        public ILogicButton RankingButton { get; private set; }
        public ILogicTweener IntroTween { get; private set; }
        public ILogicTweener OutroTween { get; private set; }

        /// <summary>
        /// Created with the instance so that Dispose can always release it, even if SetData never
        /// ran.
        /// </summary>
        private readonly BindingRepository mBindings = new BindingRepository();
        /// <summary>
        /// Stays null until SetData runs, because it needs the update dispatcher from the UI
        /// context.
        /// </summary>
        private AnimationRepository mAnimations;

        public LeaderboardButtonPanelLogic(AssetBundle source) : base("UserInterface/MetaUI/Panels/LeaderboardButtonPanel", source)
        {
            CreateLogicInstances();
        }

        private void CreateLogicInstances()
        {
            // The list is replaced on each call rather than appended to.
            LogicElementList = new List<ILogicElement>();

            // The root panel is given a null parent. Assigning it to Panel on the next line hands
            // it to the base class as this interface's panel.
            LeaderboardButtonPanel = new LogicPanel(null, "/LeaderboardButtonPanel/LeaderboardButtonPanel");
            Panel = LeaderboardButtonPanel;
            Background = new LogicSimpleTexture(LeaderboardButtonPanel, "/LeaderboardButtonPanel/BackgroundGroup/Background");
            LogicElementList.Add(Background);
            LeaderboardButtonPanel.Children.Add(Background);
            ColoredStripeLeft = new LogicSprite(LeaderboardButtonPanel, "/LeaderboardButtonPanel/BackgroundGroup/ColoredStripeLeft");
            LogicElementList.Add(ColoredStripeLeft);
            LeaderboardButtonPanel.Children.Add(ColoredStripeLeft);
            ColoredStripeRight = new LogicSprite(LeaderboardButtonPanel, "/LeaderboardButtonPanel/BackgroundGroup/ColoredStripeRight");
            LogicElementList.Add(ColoredStripeRight);
            LeaderboardButtonPanel.Children.Add(ColoredStripeRight);
            LeaguePointsBackground = new LogicSprite(LeaderboardButtonPanel, "/LeaderboardButtonPanel/LeaguePointsGroup/BackgroundGroup/LeaguePointsBackground");
            LogicElementList.Add(LeaguePointsBackground);
            LeaderboardButtonPanel.Children.Add(LeaguePointsBackground);
            LeaguePoints = new LogicLabel(LeaderboardButtonPanel, "/LeaderboardButtonPanel/LeaguePointsGroup/LeaguePoints");
            LogicElementList.Add(LeaguePoints);
            LeaderboardButtonPanel.Children.Add(LeaguePoints);
            LeagueRankingsBackground = new LogicSprite(LeaderboardButtonPanel, "/LeaderboardButtonPanel/LeagueRankingGroup/BackgroundGroup/LeagueRankingsBackground");
            LogicElementList.Add(LeagueRankingsBackground);
            LeaderboardButtonPanel.Children.Add(LeagueRankingsBackground);
            LeagueRanking = new LogicLabel(LeaderboardButtonPanel, "/LeaderboardButtonPanel/LeagueRankingGroup/LeagueRanking");
            LogicElementList.Add(LeagueRanking);
            LeaderboardButtonPanel.Children.Add(LeagueRanking);
            RankingButton = new LogicButton(LeaderboardButtonPanel, "/LeaderboardButtonPanel/RankingButtonGroup/ScaleGroup/RankingButton");
            LogicElementList.Add(RankingButton);
            LeaderboardButtonPanel.Children.Add(RankingButton);
            // The tweeners are registered like the visual elements. SetData later uses them as the
            // show and hide animations.
            IntroTween = new LogicTweener(LeaderboardButtonPanel, "/LeaderboardButtonPanel/IntroTween");
            LogicElementList.Add(IntroTween);
            LeaderboardButtonPanel.Children.Add(IntroTween);
            OutroTween = new LogicTweener(LeaderboardButtonPanel, "/LeaderboardButtonPanel/OutroTween");
            LogicElementList.Add(OutroTween);
            LeaderboardButtonPanel.Children.Add(OutroTween);
        }

        /// <summary>
        /// Left empty: elements are created in the constructor and data is wired in SetData.
        /// </summary>
        protected override void InitializeLogicClass () {}

        public void SetData(IMainMenuViewModel mainMenuViewModel, IPlayerViewModel playerViewModel, IUIContext uiContext)
        {
            mAnimations = new AnimationRepository(uiContext.UpdateDispatcher);
            // Each new value is passed as the argument of a localization key, so the label's
            // wording and number format come from the translation table.
            mBindings.Bind(playerViewModel.PlayerSeasonViewModel.ObLeaguePoints, Element.Text(LeaguePoints), v => LocalizationManager.Instance.TranslateText("LeaderboardButtonPanel_LeaguePoints", v));
            mBindings.Bind(playerViewModel.PlayerSeasonViewModel.ObRankText, Element.Text(LeagueRanking), v => LocalizationManager.Instance.TranslateText("LeaderboardButtonPanel_LeagueRanking", v));
            // Tier colors are bound through the repository that is handed to OnTierChanged, not
            // through mBindings directly.
            mBindings.BindHierarchicalNotNull<LeagueTier>(playerViewModel.PlayerSeasonViewModel.CurrentTier, OnTierChanged);
            mBindings.Click(RankingButton, mainMenuViewModel.ShowLeaderboard);
            mAnimations.BindBasicShowHideAnimation(IntroTween, OutroTween, this);
            // Initialize is called only after every binding and the click handler are registered,
            // and the animations are started right after.
            mBindings.Initialize();
            mAnimations.Initialize();

            // The score refresh is requested after the bindings are set up, so the values it
            // updates go through the bindings above.
            playerViewModel.PlayerSeasonViewModel.RefreshScore();
        }

        private void OnTierChanged(LeagueTier tier, BindingRepository bindings)
        {
            // The tier color is converted to a Unity Color once and reused for all eight targets
            // below.
            Color tierColor = tier.TierColor.ToUnity();
            bindings.BindOnce(tierColor, Element.Color(ColoredStripeLeft));
            bindings.BindOnce(tierColor, Element.Color(ColoredStripeRight));
            bindings.BindOnce(tierColor, Element.Color(LeaguePointsBackground));
            bindings.BindOnce(tierColor, Element.Color(LeagueRankingsBackground));
            SetButtonSkin(tierColor, bindings);
        }

        /// <summary>
        /// All four button states get the same tier color, so the button's tint stays the same
        /// whether it is hovered, pressed or disabled.
        /// </summary>
        private void SetButtonSkin(Color tierColor, BindingRepository bindings)
        {
            bindings.BindOnce(tierColor, Button.NormalColor(RankingButton));
            bindings.BindOnce(tierColor, Button.HoverColor(RankingButton));
            bindings.BindOnce(tierColor, Button.PressedColor(RankingButton));
            bindings.BindOnce(tierColor, Button.DisabledColor(RankingButton));
        }

        public override void Dispose()
        {
            // mAnimations is null if SetData was never called, so it is disposed only when
            // present.
            if (mAnimations != null) mAnimations.Dispose();
            mBindings.Dispose();
            base.Dispose();
        }
    }
}
