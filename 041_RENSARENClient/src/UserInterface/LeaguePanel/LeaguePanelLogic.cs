/*
 * Wraps a league panel prefab, loaded from an asset bundle, in logic elements and binds player
 * season data to them. The constructor builds one wrapper per named node of the prefab hierarchy.
 * `InitializeLogicClass` sets the starting state of the tab checkboxes and the not-ranked marker.
 * `SetData` then connects view-model observables to labels, textures and the overview checkbox
 * through one shared binding repository, which `Dispose` releases along with the panel. Changes of
 * the current tier recolour the border and line and swap the league icon through a nested binding
 * callback.
 */
using System.Collections.Generic;
using Dalvevio.Unity;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.LocalizationManagment;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.UserInterface.LeaguePanel;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Leagues;
using RENSAREN.Client.UserInterface.Utilities;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Leagues;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.LeaguePanel
{
	public class LeaguePanelLogic : AParsedUserInterfaceBase, ILeaguePanel
	{
		public ILogicPanel LeaguePanel { get; private set; }
		public ILogicSprite Border { get; private set; }
		public ILogicSprite Line { get; private set; }
		public ILogicSimpleTexture AvatarIcon { get; private set; }
		public ILogicSimpleTexture LeagueIcon { get; private set; }
		public ILogicLabel LeaguePoints { get; private set; }
		public ILogicLabel MatchesWon { get; private set; }
		public ILogicLabel PlayerName { get; private set; }
		public ILogicGameObject NotRankedGroup { get; private set; }
		public ILogicLabel Ranking { get; private set; }
		public ILogicGameObject TabAnchor01 { get; private set; }
		public ILogicGameObject ScaleGroup { get; private set; }
		public ILogicCheckbox ButtonOverview { get; private set; }
		public ILogicSprite Icon { get; private set; }
		public ILogicGameObject TabAnchor02 { get; private set; }
		public ILogicCheckbox ButtonTiers { get; private set; }

		/// <summary>
		/// Collects every binding made in `SetData` so they can all be initialized together and
		/// disposed with the panel.
		/// </summary>
		private readonly BindingRepository mBindings = new BindingRepository();

		public LeaguePanelLogic(AssetBundle source) : base("UserInterface/MetaUI/Panels/LeaguePanel", source)
		{
			// Runs in the constructor, so all element properties are already set when the base
			// class or any caller reaches them.
			CreateLogicInstances();
		}

		/// <summary>
		/// Creates each wrapper with `LeaguePanel` as parent and a slash path into the prefab, then
		/// registers it in `LogicElementList`; most are also added to the panel's `Children`.
		/// </summary>
		private void CreateLogicInstances()
		{
			// Starts a fresh list, so only the elements created below are registered.
			LogicElementList = new List<ILogicElement>();
			// The root panel has a null parent and is also stored in the base `Panel` property.
			LeaguePanel = new LogicPanel(null, "/LeaguePanel/LeaguePanel");
			Panel = LeaguePanel;
			Border = new LogicSprite(LeaguePanel, "/LeaguePanel/LeftGroup/BackgroundGroup/Border");
			LogicElementList.Add(Border);
			LeaguePanel.Children.Add(Border);
			Line = new LogicSprite(LeaguePanel, "/LeaguePanel/LeftGroup/BackgroundGroup/Line");
			LogicElementList.Add(Line);
			LeaguePanel.Children.Add(Line);
			AvatarIcon = new LogicSimpleTexture(LeaguePanel, "/LeaguePanel/LeftGroup/ContentGroup/AvatarIcon");
			LogicElementList.Add(AvatarIcon);
			LeaguePanel.Children.Add(AvatarIcon);
			LeagueIcon = new LogicSimpleTexture(LeaguePanel, "/LeaguePanel/LeftGroup/ContentGroup/LeagueIcon");
			LogicElementList.Add(LeagueIcon);
			LeaguePanel.Children.Add(LeagueIcon);
			LeaguePoints = new LogicLabel(LeaguePanel, "/LeaguePanel/LeftGroup/ContentGroup/LeaguePointsGroup/LeaguePoints");
			LogicElementList.Add(LeaguePoints);
			LeaguePanel.Children.Add(LeaguePoints);
			MatchesWon  = new LogicLabel(LeaguePanel, "/LeaguePanel/LeftGroup/ContentGroup/MatchesWonGroup/MatchesWon");
			LogicElementList.Add(MatchesWon);
			LeaguePanel.Children.Add(MatchesWon);
			PlayerName = new LogicLabel(LeaguePanel, "/LeaguePanel/LeftGroup/ContentGroup/PlayerName");
			LogicElementList.Add(PlayerName);
			LeaguePanel.Children.Add(PlayerName);
			NotRankedGroup = new LogicGameObject(LeaguePanel, "/LeaguePanel/LeftGroup/ContentGroup/NotRankedGroup");
			LogicElementList.Add(NotRankedGroup);
			LeaguePanel.Children.Add(NotRankedGroup);
			Ranking = new LogicLabel(LeaguePanel, "/LeaguePanel/LeftGroup/ContentGroup/RankingGroup/Ranking");
			LogicElementList.Add(Ranking);
			LeaguePanel.Children.Add(Ranking);
			TabAnchor01 = new LogicGameObject(LeaguePanel, "/LeaguePanel/RightGroup/TabsGroup/TabAnchor01");
			LogicElementList.Add(TabAnchor01);
			LeaguePanel.Children.Add(TabAnchor01);
			ScaleGroup = new LogicGameObject(LeaguePanel, "/LeaguePanel/RightGroup/TabsGroup/TabAnchor01/LeagueCategoryButtonPanel/ScaleGroup");
			LogicElementList.Add(ScaleGroup);
			LeaguePanel.Children.Add(ScaleGroup);
			ButtonOverview = new LogicCheckbox(LeaguePanel, "/LeaguePanel/RightGroup/TabsGroup/TabAnchor01/LeagueCategoryButtonPanel/ScaleGroup/ButtonOverview");
			LogicElementList.Add(ButtonOverview);
			LeaguePanel.Children.Add(ButtonOverview);
			Icon = new LogicSprite(LeaguePanel, "/LeaguePanel/RightGroup/TabsGroup/TabAnchor01/LeagueCategoryButtonPanel/ScaleGroup/Icon");
			LogicElementList.Add(Icon);
			LeaguePanel.Children.Add(Icon);
			TabAnchor02 = new LogicGameObject(LeaguePanel, "/LeaguePanel/RightGroup/TabsGroup/TabAnchor02");
			LogicElementList.Add(TabAnchor02);
			LeaguePanel.Children.Add(TabAnchor02);
			ScaleGroup = new LogicGameObject(LeaguePanel, "/LeaguePanel/RightGroup/TabsGroup/TabAnchor02/LeagueCategoryButtonPanel/ScaleGroup");
			LogicElementList.Add(ScaleGroup);
			ButtonTiers = new LogicCheckbox(LeaguePanel, "/LeaguePanel/RightGroup/TabsGroup/TabAnchor02/LeagueCategoryButtonPanel/ScaleGroup/ButtonTiers");
			LogicElementList.Add(ButtonTiers);
			LeaguePanel.Children.Add(ButtonTiers);
			Icon = new LogicSprite(LeaguePanel, "/LeaguePanel/RightGroup/TabsGroup/TabAnchor02/LeagueCategoryButtonPanel/ScaleGroup/Icon");
			LogicElementList.Add(Icon);
		}

		public override void Dispose()
		{
			// The bindings are released before the base disposal tears down the elements they
			// write to.
			mBindings.Dispose();
			base.Dispose();
		}

		protected override void InitializeLogicClass()
		{
			// Starts on the tiers tab with the overview checkbox cleared, and keeps the not-ranked
			// group hidden until the rank binding decides otherwise.
			LeagueIcon.Transparency = true;
			ButtonOverview.Value = false;
			ButtonTiers.Value = true;
			NotRankedGroup.IsEnabled = false;
		}

		public void SetData(
			ILeagueViewModel viewModel, 
			IPlayerViewModel playerViewModel, 
			IObservableVariable<bool> isShowingOverview,
			IClientMasterImageViewModel clientMasterImageViewModel)
		{
			// Called before any binding below reads the season observables.
			playerViewModel.PlayerSeasonViewModel.RefreshScore();
			// Only the current `DisplayName` value is passed, so a later rename does not reach the
			// label.
			mBindings.BindOnce(playerViewModel.DisplayName.Value, PlayerName.Text());
			// Writes each change of the overview checkbox into `isShowingOverview`, which leaves
			// the checkbox as the source of that value.
			mBindings.ValueChanged(ButtonOverview, isShowingOverview.SetValue());

			// Shows the not-ranked group only when the rank text equals "N/A": "N/A" gives true
			// and enables it, while "12" gives false.
			mBindings.Bind(
				playerViewModel.PlayerSeasonViewModel.ObRankText,
				NotRankedGroup.Enabled(),
				t => t == "N/A");
			// The raw rank text is inserted into the localized "LeaguePanel_Rank" string rather
			// than shown as is.
			mBindings.Bind(
				playerViewModel.PlayerSeasonViewModel.ObRankText,
				Ranking.Text(),
				v => LocalizationManager.Instance.TranslateText("LeaguePanel_Rank", v));
			mBindings.Bind(
				playerViewModel.PlayerSeasonViewModel.ObWins,
				MatchesWon.Text(),
				v => LocalizationManager.Instance.TranslateText("LeaguePanel_MatchesWon", v));
			mBindings.Bind(
				playerViewModel.PlayerSeasonViewModel.ObLeaguePoints,
				LeaguePoints.Text(),
				v => LocalizationManager.Instance.TranslateText("LeaguePanel_LeaguePoints", v));

			// The avatar texture follows every change of the master image path.
			mBindings.Bind(clientMasterImageViewModel.MasterImagePath, AvatarIcon.Texture());

			// `OnTierChanged` is called only for non-null tiers, and it receives a repository to
			// bind into instead of using `mBindings` directly.
			mBindings.BindHierarchicalNotNull(
				playerViewModel.PlayerSeasonViewModel.CurrentTier,
				OnTierChanged);

			// Runs after every binding above has been registered in `mBindings`.
			mBindings.Initialize();
		}

		/// <summary>
		/// Converts the tier colour to a Unity colour once and applies it to both the border and
		/// the line. The tier icon path is expanded with `IconPathes.Full` before it is used as the
		/// league icon texture.
		/// </summary>
		private void OnTierChanged(LeagueTier tier, BindingRepository bindings)
		{
			var unityTierColor = tier.TierColor.ToUnity();
			bindings.BindOnce(unityTierColor, Border.Color());
			bindings.BindOnce(unityTierColor, Line.Color());
			bindings.BindOnce(
				tier.TierIconResourcePath, 
				LeagueIcon.Texture(),
				IconPathes.Full);

			// Set directly rather than through a binding, so it applies again each time a non-null
			// tier arrives.
			NotRankedGroup.IsEnabled = false;
		}
	}
}
