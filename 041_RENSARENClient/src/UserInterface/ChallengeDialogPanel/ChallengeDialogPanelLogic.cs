/*
 * Wraps a challenge dialog panel loaded from an asset bundle, creating one logic element per named
 * UI node and registering each in the element list and under the root panel. After construction,
 * SetData binds an observable opponent view model so the name, level, avatar, rank text and league
 * icon are filled from it, and starts an animation repository driven by the given update
 * dispatcher. Bindings and animations exist only after SetData runs. Dispose releases animations,
 * then bindings, then the base class.
 */
using System.Collections.Generic;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.LocalizationManagment;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.UserInterface.ChallengeDialogPanel;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.Client.UserInterface.Animations;
using RENSAREN.Client.UserInterface.Utilities;
using RENSAREN.Core.Compability.Interfaces.Timing;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.ChallengeDialogPanel
{
	public class ChallengeDialogPanelLogic : AParsedUserInterfaceBase, IChallengeDialogPanel
	{
		public ILogicPanel ChallengeDialogPanel { get; private set; }

		public ILogicSimpleTexture AvatarIcon { get; private set; }

		public ILogicLabel PlayerLevel { get; private set; }

		public ILogicLabel PlayerName { get; private set; }

		public ILogicLabel PlayerRank { get; private set; }

		public ILogicSimpleTexture LeagueIconSmall { get; private set; }

		public ILogicSprite TimerFilled { get; private set; }

		public ILogicLabel Timer { get; private set; }

		public ILogicButton CancelButton { get; private set; }

		public ILogicTweener IntroTween { get; private set; }
		
		public ILogicTweener OutroTween { get; private set; }


		private readonly BindingRepository mBindings = new BindingRepository();

		private AnimationRepository mAnimations;


		/// <summary>
		/// The string is the panel's resource path handed to the base class; every logic element is
		/// created right away, before any data is set.
		/// </summary>
		public ChallengeDialogPanelLogic(AssetBundle source) : base(@"UserInterface/MetaUI/Panels/ChallengeDialogPanel", source)
		{
			this.CreateLogicInstances();
		}

		/// <summary>
		/// Every element path starts at /ChallengeDialogPanel. An element is added both to
		/// LogicElementList and to the root panel's Children, so a new element needs both calls.
		/// </summary>
		private void CreateLogicInstances()
		{
			// Assigns a new list, so a second call would drop the elements created earlier.
			LogicElementList = new List<ILogicElement>();

			ChallengeDialogPanel = new LogicPanel(null, @"/ChallengeDialogPanel/ChallengeDialogPanel");
			// The base-class Panel and ChallengeDialogPanel point to the same object.
			Panel = ChallengeDialogPanel;

			this.AvatarIcon = new LogicSimpleTexture(this.ChallengeDialogPanel, @"/ChallengeDialogPanel/ContentGroup/OpponentGroup/AvatarIcon");
			this.LogicElementList.Add(this.AvatarIcon);
			this.ChallengeDialogPanel.Children.Add(this.AvatarIcon);
			
			this.PlayerLevel = new LogicLabel(this.ChallengeDialogPanel, @"/ChallengeDialogPanel/ContentGroup/OpponentGroup/LevelGroup/PlayerLevel");
			this.LogicElementList.Add(this.PlayerLevel);
			this.ChallengeDialogPanel.Children.Add(this.PlayerLevel);
			
			this.PlayerName = new LogicLabel(this.ChallengeDialogPanel, @"/ChallengeDialogPanel/ContentGroup/OpponentGroup/PlayerName");
			this.LogicElementList.Add(this.PlayerName);
			this.ChallengeDialogPanel.Children.Add(this.PlayerName);
			
			this.PlayerRank = new LogicLabel(this.ChallengeDialogPanel, @"/ChallengeDialogPanel/ContentGroup/OpponentGroup/RankingGroup/PlayerRank");
			this.LogicElementList.Add(this.PlayerRank);
			this.ChallengeDialogPanel.Children.Add(this.PlayerRank);
			
			this.LeagueIconSmall = new LogicSimpleTexture(this.ChallengeDialogPanel, @"/ChallengeDialogPanel/ContentGroup/OpponentGroup/RankingGroup/LeagueIconSmall");
			this.LogicElementList.Add(this.LeagueIconSmall);
			this.ChallengeDialogPanel.Children.Add(this.LeagueIconSmall);
			
			this.TimerFilled = new LogicSprite(this.ChallengeDialogPanel, @"/ChallengeDialogPanel/ContentGroup/TimerGroup/TimerFilled");
			this.LogicElementList.Add(this.TimerFilled);
			this.ChallengeDialogPanel.Children.Add(this.TimerFilled);
			
			this.Timer = new LogicLabel(this.ChallengeDialogPanel, @"/ChallengeDialogPanel/ContentGroup/TimerGroup/Timer");
			this.LogicElementList.Add(this.Timer);
			this.ChallengeDialogPanel.Children.Add(this.Timer);
			
			this.CancelButton = new LogicButton(this.ChallengeDialogPanel, @"/ChallengeDialogPanel/ContentGroup/ButtonGroup/CancelButton");
			this.LogicElementList.Add(this.CancelButton);
			this.ChallengeDialogPanel.Children.Add(this.CancelButton);
			
			// The intro and outro tweeners are registered like the visible elements, as children
			// of the root panel.
			this.IntroTween = new LogicTweener(this.ChallengeDialogPanel, @"/ChallengeDialogPanel/IntroTween");
			this.LogicElementList.Add(this.IntroTween);
			this.ChallengeDialogPanel.Children.Add(this.IntroTween);
			
			this.OutroTween = new LogicTweener(this.ChallengeDialogPanel, @"/ChallengeDialogPanel/OutroTween");
			this.LogicElementList.Add(this.OutroTween);
			this.ChallengeDialogPanel.Children.Add(this.OutroTween);
		}

		/// <summary>
		/// Left empty because all elements are created in the constructor.
		/// </summary>
		protected override void InitializeLogicClass()
		{
		}

		/// <summary>
		/// The animation repository is created here, not in the constructor, because it needs the
		/// dispatcher.
		/// </summary>
		public void SetData(IObservableValue<IOtherPlayerViewModel> challengeeViewModel, IUpdateDispatcher updateDispatcher)
		{
			mAnimations = new AnimationRepository(updateDispatcher);

			// OnChallengeeChanged is registered before Initialize is called on the repository.
			mBindings.BindHierarchicalNotNull<IOtherPlayerViewModel>(challengeeViewModel, this.OnChallengeeChanged);
			mBindings.Initialize();

			mAnimations.Initialize();
		}

		private void OnChallengeeChanged(IOtherPlayerViewModel otherPlayerViewModel, BindingRepository bindingRepository)
		{
			bindingRepository.BindOnce(otherPlayerViewModel.DisplayName, Element.Text(PlayerName));
			// The level value is passed as the argument to the localized "otherplayer_playerlevel"
			// text rather than shown raw.
			bindingRepository.BindOnce(otherPlayerViewModel.Level, Element.Text(PlayerLevel), l => LocalizationManager.Instance.TranslateText("otherplayer_playerlevel", l));
			
			// When MasterImage is null or empty, nothing is bound to the avatar texture.
			if (!string.IsNullOrEmpty(otherPlayerViewModel.MasterImage))
				bindingRepository.BindOnce(otherPlayerViewModel.MasterImage, Image.Texture(AvatarIcon));
			
			// A null Tier means the opponent is unranked. The rank label then gets localized
			// unranked text, and the league icon gets an empty string instead of a tier icon path.
			if (otherPlayerViewModel.Tier != null)
			{
				bindingRepository.BindOnce(otherPlayerViewModel.Tier, Element.Text(PlayerRank), t => LocalizationManager.Instance.TranslateText(t.Name));
				// IconPathes.Full turns the tier's icon resource path into the path the texture
				// binding loads.
				bindingRepository.BindOnce(otherPlayerViewModel.Tier, Image.Texture(LeagueIconSmall), t => IconPathes.Full(t.TierIconResourcePath));
			}
			else
			{
				bindingRepository.BindOnce(LocalizationManager.Instance.TranslateText("otherplayer_unrankedtext"), Element.Text(PlayerRank));
				bindingRepository.BindOnce(string.Empty, Image.Texture(LeagueIconSmall));
			}
		}

		public override void Dispose()
		{
			// mAnimations is still null if SetData was never called, hence the check. The base
			// class is disposed last, after the bindings.
			if (mAnimations != null)
				mAnimations.Dispose();

			mBindings.Dispose();

			base.Dispose();
		}
	}
}
