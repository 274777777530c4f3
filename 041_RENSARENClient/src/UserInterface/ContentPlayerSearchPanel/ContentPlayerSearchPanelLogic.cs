/*
 * Builds a player-search result row from a UI asset and fills it from another player's view model.
 * The constructor loads the layout from the asset bundle and creates one logic wrapper per named
 * UI node, each registered both in the element list and as a child of the root panel. SetData then
 * binds name, level, avatar, league tier, friendship buttons and challenge visibility through a
 * single binding repository. A click on the challenge button reports the player's account hash to
 * the callback given in SetData. Dispose releases the bindings before the base panel.
 */
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.LocalizationManagment;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.UserInterface.ContentPlayerSearchPanel;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.Client.UserInterface.Utilities;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Leagues;
using System;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.ContentPlayerSearchPanel
{
    public class ContentPlayerSearchPanelLogic : AParsedUserInterfaceBase, IContentPlayerSearchPanel
    {
        /// <summary>
        /// Holds every binding created in SetData; it is released in Dispose.
        /// </summary>
        private readonly BindingRepository mBindings = new BindingRepository();
        /// <summary>
        /// Set in SetData and invoked by the challenge click handler with the shown player's
        /// account hash.
        /// </summary>
        private Action<Guid> mChallengePlayer;
        private IOtherPlayerViewModel mViewModel;

		public ILogicPanel ContentPlayerSearchPanel{ get; private set; }
		public ILogicButton Button{ get; private set; }
		public ILogicButton ButtonAdd{ get; private set; }
		public ILogicButton ButtonRemove{ get; private set; }
		public ILogicLabel PlayerRank { get; private set; }
		public ILogicSimpleTexture LeagueIconSmall { get; private set; }
		public ILogicSprite LeagueIconBorder { get; private set; }
		public ILogicSimpleTexture AvatarIcon { get; private set; }
		public ILogicGameObject LevelGroup { get; private set; }
		public ILogicLabel PlayerLevel { get; private set; }
        public ILogicLabel PlayerName { get; private set;  }

	    /// <summary>
	    /// Elements are created right after the base constructor runs with the layout path and
	    /// bundle, so all properties are set before SetData can be called.
	    /// </summary>
	    public ContentPlayerSearchPanelLogic(AssetBundle source) : base("UserInterface/MetaUI/Panels/ContentPlayerSearchPanel", source) {
            CreateLogicInstances();
        }

        private void CreateLogicInstances() {
            LogicElementList = new System.Collections.Generic.List<ILogicElement>();
            // The root panel has no parent, and every element below uses it as parent while
            // addressing its node by a full path from the root.
            this.ContentPlayerSearchPanel = new LogicPanel(null, "/ContentPlayerSearchPanel/ContentPlayerSearchPanel");
			// Sets the base class panel to this root.
			this.Panel = this.ContentPlayerSearchPanel;
			this.Button = new LogicButton(this.ContentPlayerSearchPanel, "/ContentPlayerSearchPanel/ButtonGroup/Button");
            this.LogicElementList.Add(this.Button);
			this.ContentPlayerSearchPanel.Children.Add(this.Button);
			this.ButtonAdd = new LogicButton(this.ContentPlayerSearchPanel, "/ContentPlayerSearchPanel/ButtonGroup/ButtonAdd");
            this.LogicElementList.Add(this.ButtonAdd);
			this.ContentPlayerSearchPanel.Children.Add(this.ButtonAdd);
			this.ButtonRemove = new LogicButton(this.ContentPlayerSearchPanel, "/ContentPlayerSearchPanel/ButtonGroup/ButtonRemove");
            this.LogicElementList.Add(this.ButtonRemove);
			this.ContentPlayerSearchPanel.Children.Add(this.ButtonRemove);
			this.PlayerRank = new LogicLabel(this.ContentPlayerSearchPanel, "/ContentPlayerSearchPanel/ContentGroup/RankingGroup/PlayerRank");
            this.LogicElementList.Add(this.PlayerRank);
			this.ContentPlayerSearchPanel.Children.Add(this.PlayerRank);
			this.LeagueIconSmall = new LogicSimpleTexture(this.ContentPlayerSearchPanel, "/ContentPlayerSearchPanel/ContentGroup/RankingGroup/LeagueIconSmall");
            this.LogicElementList.Add(this.LeagueIconSmall);
			this.ContentPlayerSearchPanel.Children.Add(this.LeagueIconSmall);
			// The node path sits under LeagueIconSmall, but the element is still registered as a
			// direct child of the root panel like the others.
			this.LeagueIconBorder = new LogicSprite(this.ContentPlayerSearchPanel, "/ContentPlayerSearchPanel/ContentGroup/RankingGroup/LeagueIconSmall/LeagueIconBorder");
            this.LogicElementList.Add(this.LeagueIconBorder);
			this.ContentPlayerSearchPanel.Children.Add(this.LeagueIconBorder);
			this.AvatarIcon = new LogicSimpleTexture(this.ContentPlayerSearchPanel, "/ContentPlayerSearchPanel/ContentGroup/AvatarIcon");
            this.LogicElementList.Add(this.AvatarIcon);
			this.ContentPlayerSearchPanel.Children.Add(this.AvatarIcon);
			this.LevelGroup = new LogicGameObject(this.ContentPlayerSearchPanel, "/ContentPlayerSearchPanel/ContentGroup/LevelGroup");
            this.LogicElementList.Add(this.LevelGroup);
			this.ContentPlayerSearchPanel.Children.Add(this.LevelGroup);
			this.PlayerLevel = new LogicLabel(this.ContentPlayerSearchPanel, "/ContentPlayerSearchPanel/ContentGroup/LevelGroup/PlayerLevel");
            this.LogicElementList.Add(this.PlayerLevel);
			this.ContentPlayerSearchPanel.Children.Add(this.PlayerLevel);
			this.PlayerName = new LogicLabel(this.ContentPlayerSearchPanel, "/ContentPlayerSearchPanel/ContentGroup/PlayerName");
            this.LogicElementList.Add(this.PlayerName);
			this.ContentPlayerSearchPanel.Children.Add(this.PlayerName);
        }

        /// <summary>
        /// Left empty because every element is already created in the constructor.
        /// </summary>
        protected override void InitializeLogicClass() { }

        public void SetData(IOtherPlayerViewModel viewModel, Action<Guid> challengePlayer) {
            mViewModel = viewModel;
            mChallengePlayer = challengePlayer;

            mBindings.BindOnce(viewModel.DisplayName, PlayerName.Text());
            // The level is bound as text through Number.ToString.
            mBindings.BindOnce(viewModel.Level, PlayerLevel.Text(), Number.ToString);
            // The level row is visible only for a positive level, so level 0 hides it.
            mBindings.BindOnce(viewModel.Level > 0, LevelGroup.Visible());

            // With a null or empty image name the avatar texture gets no binding at all.
            if (!string.IsNullOrEmpty(viewModel.MasterImage))
                mBindings.BindOnce(viewModel.MasterImage, AvatarIcon.Texture());

            // A null tier means the player is unranked, which picks the branch below and hides the
            // league icon border.
            var hasLeague = viewModel.Tier != null;

            mBindings.BindOnce(hasLeague, LeagueIconBorder.Visible());

            if (hasLeague) {
                // The rank label shows the translated tier name, and the small icon path comes
                // from IconPathes.Tiny on the tier's resource path.
                mBindings.BindOnce(viewModel.Tier, PlayerRank.Text(), (t => LocalizationManager.Instance.TranslateText(t.Name)));
                mBindings.BindOnce(viewModel.Tier, LeagueIconSmall.Texture(), (t => IconPathes.Tiny(t.TierIconResourcePath)));
            } else {
                // Unranked players get a localized fallback text and an empty icon texture.
                mBindings.BindOnce(LocalizationManager.Instance.TranslateText("otherplayer_unrankedtext"), PlayerRank.Text());
                mBindings.BindOnce(string.Empty, LeagueIconSmall.Texture());
            }

            mBindings.Click(Button, OnChallengeButtonClicked);

            mBindings.BindFriendButton(viewModel.Friendship, ButtonAdd, ButtonRemove);

            // Unlike the one-time bindings above, this one uses Bind, so the challenge button's
            // visibility follows IsChallengable.
            mBindings.Bind(viewModel.IsChallengable, Button.Visible());

            // Called after every binding has been registered.
            mBindings.Initialize();
        }

        private void OnChallengeButtonClicked() {
            // Relies on SetData having run, since it stores both the callback and the view model.
            mChallengePlayer(mViewModel.AccountHash);
        }

        public override void Dispose() {
            // Bindings are released before the base disposes its elements.
            mBindings.Dispose();

            base.Dispose();
        }
    }
}
