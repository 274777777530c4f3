/*
 * Connects a player profile panel, loaded from an asset bundle, to the profile, season, experience
 * and content view models. The constructor builds one logic element per named node of the panel
 * hierarchy. InitializeLogicClass then hides the optional groups. SetData must be called
 * afterwards: it stores the view models and panel callbacks, registers every binding on one
 * repository, attaches a nested league progression panel and only then initializes the bindings.
 * Changes to the selected content swap the avatar image and decide whether the soft and hard
 * currency price groups appear. Show and Hide keep an observable flag that the nested panel
 * receives.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Shop.Clients.Game;
using Dalvevio.Shop.Shared;
using Dalvevio.Unity;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Implementations.Adaptions.Wrapper;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.Wrapper;
using Dalvevio.Unity.NGUI.DataBinding;
using Dalvevio.Unity.LocalizationManagment;
using RENSAREN.Client.Interfaces.UserInterface.PlayerProfilePanel;
using RENSAREN.Client.UserInterface.LeagueProgressionPanel;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.Client.UserInterface.Utilities;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Leagues;
using UnityEngine;
using Element = RENSAREN.Client.UserInterface.Utilities.Element;
using RENSAREN.Client.Interfaces.UserInterface;
using Image = RENSAREN.Client.UserInterface.Utilities.Image;

namespace RENSAREN.Client.UserInterface.PlayerProfilePanel
{
    /// <summary>
    /// Panel logic that exposes the panel's widgets as logic elements and fills them from view
    /// models once SetData has been called.
    /// </summary>
    public class PlayerProfilePanelLogic : AParsedUserInterfaceBase, IPlayerProfilePanel
    {
        /// <summary>
        /// Root panel of the hierarchy, and the parent and Children owner of every other element
        /// below.
        /// </summary>
        public ILogicPanel PlayerProfilePanel{ get; private set;}
        public ILogicGameObject AchievementLockGroup { get; private set;}
        public ILogicSimpleTexture AchievementLockIcon { get; private set;}
        public ILogicLabel AchievementLockDescription { get; private set;}
        public ILogicLabel AchievementLockText { get; private set;}
        public ILogicGameObject BadgeGroup { get; private set;}
        public ILogicLabel BadgeLabel { get; private set;}
        public ILogicSimpleTexture BadgeIcon { get; private set;}
        public ILogicGameObject ButtonHCAnchor { get; private set;}
        /// <summary>
        /// Container for the hard currency prices; OnMasterImageContentChanged enables it only for
        /// content that is not owned, has its requirements fulfilled and has a hard currency price
        /// above zero.
        /// </summary>
        public ILogicGameObject HCGroup { get; private set;}
        public ILogicGameObject OldPriceHCGroup { get; private set;}
        public ILogicLabel OldPriceHCLabel { get; private set;}
        public ILogicSprite OldPriceHCStrikeThrough { get; private set;}
        public ILogicSprite OldPriceHCFrame { get; private set;}
        public ILogicSprite OldPriceHCBackground { get; private set;}
        public ILogicGameObject NewPriceHCGroup { get; private set;}
        public ILogicSprite NewPriceHCIcon { get; private set;}
        public ILogicLabel NewPriceHCLabel { get; private set;}
        public ILogicSprite NewPriceHCFrame { get; private set;}
        public ILogicSprite NewPriceHCBackground { get; private set;}
        public ILogicGameObject ButtonSCAnchor { get; private set;}
        /// <summary>
        /// Soft currency counterpart of HCGroup, enabled by the same rule when the content has a
        /// soft currency price above zero.
        /// </summary>
        public ILogicGameObject SCGroup { get; private set;}
        public ILogicGameObject OldPriceSCGroup { get; private set;}
        public ILogicLabel OldPriceSCLabel { get; private set;}
        public ILogicSprite OldPriceSCStrikeThrough { get; private set;}
        public ILogicSprite OldPriceSCFrame { get; private set;}
        public ILogicSprite OldPriceSCBackground { get; private set;}
        public ILogicGameObject NewPriceSCGroup { get; private set;}
        public ILogicSprite NewPriceSCIcon { get; private set;}
        public ILogicLabel NewPriceSCLabel { get; private set;}
        public ILogicSprite NewPriceSCFrame { get; private set;}
        public ILogicSprite NewPriceSCBackground { get; private set;}
        public ILogicSprite Line01 { get; private set;}
        public ILogicLabel ExperienceText { get; private set;}
        public ILogicSimpleTexture AvatarIcon { get; private set;}
        public ILogicLabel PlayerName { get; private set;}
        public ILogicGameObject LeagueGroup { get; private set;}
        /// <summary>
        /// Node under which SetUpLeagueProgressionPanel attaches the nested league progression
        /// panel.
        /// </summary>
        public ILogicGameObject Anchor_LeagueProgression { get; private set;}
        public ILogicSprite Frame { get; private set;}

		/// <summary>
		/// Holds every binding made in SetData and SetUpLeagueProgressionPanel; Initialize runs
		/// once at the end of SetData and Dispose releases them all.
		/// </summary>
		private readonly BindingRepository mBindings = new BindingRepository();
		/// <summary>
		/// Starts true and is set by Show and Hide; the nested league progression panel receives
		/// this same instance in its SetData.
		/// </summary>
		private readonly IObservableVariable<bool> mIsVisible = new ObservableBool(true);
        
        private IClientMasterImageViewModel mClientMasterImageViewModel;
        private IObservableVariable<IContentViewModel> mSelectedContent;
        private IPlayerProfileViewModel mPlayerProfileViewModel;
        /// <summary>
        /// Built in SetData from the addPanel callback so that a logic game object can serve as the
        /// anchor; it stays null until then, so SetUpLeagueProgressionPanel only works after that
        /// assignment.
        /// </summary>
        private Action<IUserInterfaceBase, ILogicGameObject> mAddPanelAdvanced;
        private IPlayerViewModel mPlayerViewModel;
        private Action<IUserInterfaceBase, IAnchorWrapper> mAddPanel;
        private Action<IUserInterfaceBase> mRemovePanel;
        private IUIContext mUiContext;

		/// <summary>
		/// The base receives the resource path of the panel and the bundle to load it from;
		/// elements are created right away, so every property is set before InitializeLogicClass or
		/// SetData use them.
		/// </summary>
		public PlayerProfilePanelLogic( AssetBundle source ) : base( "UserInterface/MetaUI/Panels/PlayerProfilePanel", source)
		{
			CreateLogicInstances();
		}
		
		
		/// <summary>
		/// Each element gets the root panel as parent and its path inside the panel hierarchy, and
		/// goes into both LogicElementList and the root's Children; a new element needs all three
		/// steps to be handled like the others.
		/// </summary>
		private void CreateLogicInstances()
		{
			LogicElementList = new List<ILogicElement>();
			// The root has no parent and is also assigned to the base Panel property, so Panel and
			// PlayerProfilePanel are the same object.
			PlayerProfilePanel = new LogicPanel(null, "/PlayerProfilePanel/PlayerProfilePanel");
			Panel = PlayerProfilePanel;
		
			AchievementLockGroup = new LogicGameObject(PlayerProfilePanel, "/PlayerProfilePanel/LeftGroup/AchievementLockGroup");
			LogicElementList.Add(AchievementLockGroup);
			PlayerProfilePanel.Children.Add(AchievementLockGroup);
		
			AchievementLockIcon = new LogicSimpleTexture(PlayerProfilePanel, "/PlayerProfilePanel/LeftGroup/AchievementLockGroup/AchievementLockIcon");
			LogicElementList.Add(AchievementLockIcon);
			PlayerProfilePanel.Children.Add(AchievementLockIcon);
		
			AchievementLockDescription = new LogicLabel(PlayerProfilePanel, "/PlayerProfilePanel/LeftGroup/AchievementLockGroup/ContentGroup/AchievementLockDescription");
			LogicElementList.Add(AchievementLockDescription);
			PlayerProfilePanel.Children.Add(AchievementLockDescription);
		
			AchievementLockText = new LogicLabel(PlayerProfilePanel, "/PlayerProfilePanel/LeftGroup/AchievementLockGroup/ContentGroup/AchievementLockText");
			LogicElementList.Add(AchievementLockText);
			PlayerProfilePanel.Children.Add(AchievementLockText);
		
			BadgeGroup = new LogicGameObject(PlayerProfilePanel, "/PlayerProfilePanel/LeftGroup/BadgeGroup");
			LogicElementList.Add(BadgeGroup);
			PlayerProfilePanel.Children.Add(BadgeGroup);
		
			BadgeLabel = new LogicLabel(PlayerProfilePanel, "/PlayerProfilePanel/LeftGroup/BadgeGroup/BadgeLabel");
			LogicElementList.Add(BadgeLabel);
			PlayerProfilePanel.Children.Add(BadgeLabel);
		
			BadgeIcon = new LogicSimpleTexture(PlayerProfilePanel, "/PlayerProfilePanel/LeftGroup/BadgeGroup/BadgeIcon");
			LogicElementList.Add(BadgeIcon);
			PlayerProfilePanel.Children.Add(BadgeIcon);
		
			ButtonHCAnchor = new LogicGameObject(PlayerProfilePanel, "/PlayerProfilePanel/LeftGroup/ButtonHCGroup/ButtonHCAnchor");
			LogicElementList.Add(ButtonHCAnchor);
			PlayerProfilePanel.Children.Add(ButtonHCAnchor);
		
			HCGroup = new LogicGameObject(PlayerProfilePanel, "/PlayerProfilePanel/LeftGroup/ButtonHCGroup/HCGroup");
			LogicElementList.Add(HCGroup);
			PlayerProfilePanel.Children.Add(HCGroup);
		
			OldPriceHCGroup = new LogicGameObject(PlayerProfilePanel, "/PlayerProfilePanel/LeftGroup/ButtonHCGroup/HCGroup/OldPriceHCGroup");
			LogicElementList.Add(OldPriceHCGroup);
			PlayerProfilePanel.Children.Add(OldPriceHCGroup);
		
			OldPriceHCLabel = new LogicLabel(PlayerProfilePanel, "/PlayerProfilePanel/LeftGroup/ButtonHCGroup/HCGroup/OldPriceHCGroup/OldPriceHCLabel");
			LogicElementList.Add(OldPriceHCLabel);
			PlayerProfilePanel.Children.Add(OldPriceHCLabel);
		
			OldPriceHCStrikeThrough = new LogicSprite(PlayerProfilePanel, "/PlayerProfilePanel/LeftGroup/ButtonHCGroup/HCGroup/OldPriceHCGroup/OldPriceHCStrikeThrough");
			LogicElementList.Add(OldPriceHCStrikeThrough);
			PlayerProfilePanel.Children.Add(OldPriceHCStrikeThrough);
		
			OldPriceHCFrame = new LogicSprite(PlayerProfilePanel, "/PlayerProfilePanel/LeftGroup/ButtonHCGroup/HCGroup/OldPriceHCGroup/OldPriceHCFrame");
			LogicElementList.Add(OldPriceHCFrame);
			PlayerProfilePanel.Children.Add(OldPriceHCFrame);
		
			OldPriceHCBackground = new LogicSprite(PlayerProfilePanel, "/PlayerProfilePanel/LeftGroup/ButtonHCGroup/HCGroup/OldPriceHCGroup/OldPriceHCBackground");
			LogicElementList.Add(OldPriceHCBackground);
			PlayerProfilePanel.Children.Add(OldPriceHCBackground);
		
			NewPriceHCGroup = new LogicGameObject(PlayerProfilePanel, "/PlayerProfilePanel/LeftGroup/ButtonHCGroup/HCGroup/NewPriceHCGroup");
			LogicElementList.Add(NewPriceHCGroup);
			PlayerProfilePanel.Children.Add(NewPriceHCGroup);
		
			NewPriceHCIcon = new LogicSprite(PlayerProfilePanel, "/PlayerProfilePanel/LeftGroup/ButtonHCGroup/HCGroup/NewPriceHCGroup/Content/NewPriceHCIcon");
			LogicElementList.Add(NewPriceHCIcon);
			PlayerProfilePanel.Children.Add(NewPriceHCIcon);
		
			NewPriceHCLabel = new LogicLabel(PlayerProfilePanel, "/PlayerProfilePanel/LeftGroup/ButtonHCGroup/HCGroup/NewPriceHCGroup/Content/NewPriceHCLabel");
			LogicElementList.Add(NewPriceHCLabel);
			PlayerProfilePanel.Children.Add(NewPriceHCLabel);
		
			NewPriceHCFrame = new LogicSprite(PlayerProfilePanel, "/PlayerProfilePanel/LeftGroup/ButtonHCGroup/HCGroup/NewPriceHCGroup/NewPriceHCFrame");
			LogicElementList.Add(NewPriceHCFrame);
			PlayerProfilePanel.Children.Add(NewPriceHCFrame);
		
			NewPriceHCBackground = new LogicSprite(PlayerProfilePanel, "/PlayerProfilePanel/LeftGroup/ButtonHCGroup/HCGroup/NewPriceHCGroup/NewPriceHCBackground");
			LogicElementList.Add(NewPriceHCBackground);
			PlayerProfilePanel.Children.Add(NewPriceHCBackground);
		
			ButtonSCAnchor = new LogicGameObject(PlayerProfilePanel, "/PlayerProfilePanel/LeftGroup/ButtonSCGroup/ButtonSCAnchor");
			LogicElementList.Add(ButtonSCAnchor);
			PlayerProfilePanel.Children.Add(ButtonSCAnchor);
		
			SCGroup = new LogicGameObject(PlayerProfilePanel, "/PlayerProfilePanel/LeftGroup/ButtonSCGroup/SCGroup");
			LogicElementList.Add(SCGroup);
			PlayerProfilePanel.Children.Add(SCGroup);
		
			OldPriceSCGroup = new LogicGameObject(PlayerProfilePanel, "/PlayerProfilePanel/LeftGroup/ButtonSCGroup/SCGroup/OldPriceSCGroup");
			LogicElementList.Add(OldPriceSCGroup);
			PlayerProfilePanel.Children.Add(OldPriceSCGroup);
		
			OldPriceSCLabel = new LogicLabel(PlayerProfilePanel, "/PlayerProfilePanel/LeftGroup/ButtonSCGroup/SCGroup/OldPriceSCGroup/OldPriceSCLabel");
			LogicElementList.Add(OldPriceSCLabel);
			PlayerProfilePanel.Children.Add(OldPriceSCLabel);
		
			OldPriceSCStrikeThrough = new LogicSprite(PlayerProfilePanel, "/PlayerProfilePanel/LeftGroup/ButtonSCGroup/SCGroup/OldPriceSCGroup/OldPriceSCStrikeThrough");
			LogicElementList.Add(OldPriceSCStrikeThrough);
			PlayerProfilePanel.Children.Add(OldPriceSCStrikeThrough);
		
			OldPriceSCFrame = new LogicSprite(PlayerProfilePanel, "/PlayerProfilePanel/LeftGroup/ButtonSCGroup/SCGroup/OldPriceSCGroup/OldPriceSCFrame");
			LogicElementList.Add(OldPriceSCFrame);
			PlayerProfilePanel.Children.Add(OldPriceSCFrame);
		
			OldPriceSCBackground = new LogicSprite(PlayerProfilePanel, "/PlayerProfilePanel/LeftGroup/ButtonSCGroup/SCGroup/OldPriceSCGroup/OldPriceSCBackground");
			LogicElementList.Add(OldPriceSCBackground);
			PlayerProfilePanel.Children.Add(OldPriceSCBackground);
		
			NewPriceSCGroup = new LogicGameObject(PlayerProfilePanel, "/PlayerProfilePanel/LeftGroup/ButtonSCGroup/SCGroup/NewPriceSCGroup");
			LogicElementList.Add(NewPriceSCGroup);
			PlayerProfilePanel.Children.Add(NewPriceSCGroup);
		
			NewPriceSCIcon = new LogicSprite(PlayerProfilePanel, "/PlayerProfilePanel/LeftGroup/ButtonSCGroup/SCGroup/NewPriceSCGroup/Content/NewPriceSCIcon");
			LogicElementList.Add(NewPriceSCIcon);
			PlayerProfilePanel.Children.Add(NewPriceSCIcon);
		
			NewPriceSCLabel = new LogicLabel(PlayerProfilePanel, "/PlayerProfilePanel/LeftGroup/ButtonSCGroup/SCGroup/NewPriceSCGroup/Content/NewPriceSCLabel");
			LogicElementList.Add(NewPriceSCLabel);
			PlayerProfilePanel.Children.Add(NewPriceSCLabel);
		
			NewPriceSCFrame = new LogicSprite(PlayerProfilePanel, "/PlayerProfilePanel/LeftGroup/ButtonSCGroup/SCGroup/NewPriceSCGroup/NewPriceSCFrame");
			LogicElementList.Add(NewPriceSCFrame);
			PlayerProfilePanel.Children.Add(NewPriceSCFrame);
		
			NewPriceSCBackground = new LogicSprite(PlayerProfilePanel, "/PlayerProfilePanel/LeftGroup/ButtonSCGroup/SCGroup/NewPriceSCGroup/NewPriceSCBackground");
			LogicElementList.Add(NewPriceSCBackground);
			PlayerProfilePanel.Children.Add(NewPriceSCBackground);
		
			Line01 = new LogicSprite(PlayerProfilePanel, "/PlayerProfilePanel/LeftGroup/ContentGroup/Line01");
			LogicElementList.Add(Line01);
			PlayerProfilePanel.Children.Add(Line01);
		
			ExperienceText = new LogicLabel(PlayerProfilePanel, "/PlayerProfilePanel/LeftGroup/ContentGroup/PlayerGroup/ExperienceGroup/ExperienceText");
			LogicElementList.Add(ExperienceText);
			PlayerProfilePanel.Children.Add(ExperienceText);
		
			AvatarIcon = new LogicSimpleTexture(PlayerProfilePanel, "/PlayerProfilePanel/LeftGroup/ContentGroup/PlayerGroup/AvatarIcon");
			LogicElementList.Add(AvatarIcon);
			PlayerProfilePanel.Children.Add(AvatarIcon);
		
			PlayerName = new LogicLabel(PlayerProfilePanel, "/PlayerProfilePanel/LeftGroup/ContentGroup/PlayerGroup/PlayerName");
			LogicElementList.Add(PlayerName);
			PlayerProfilePanel.Children.Add(PlayerName);
		
			LeagueGroup = new LogicGameObject(PlayerProfilePanel, "/PlayerProfilePanel/LeftGroup/ContentGroup/LeagueGroup");
			LogicElementList.Add(LeagueGroup);
			PlayerProfilePanel.Children.Add(LeagueGroup);
		
			Anchor_LeagueProgression = new LogicGameObject(PlayerProfilePanel, "/PlayerProfilePanel/LeftGroup/ContentGroup/LeagueGroup/Anchor_LeagueProgression");
			LogicElementList.Add(Anchor_LeagueProgression);
			PlayerProfilePanel.Children.Add(Anchor_LeagueProgression);
		
			Frame = new LogicSprite(PlayerProfilePanel, "/PlayerProfilePanel/LeftGroup/Frame");
			LogicElementList.Add(Frame);
			PlayerProfilePanel.Children.Add(Frame);
		}
		
		/// <summary>
		/// Bindings are released before the base class disposes the panel.
		/// </summary>
		public override void Dispose()
		{
			mBindings.Dispose();
		    
            base.Dispose();
		}

        /// <summary>
        /// The flag is set before the base shows the panel, so anything observing mIsVisible
        /// already sees true.
        /// </summary>
        public override void Show()
        {
            mIsVisible.Value = true;
            
            base.Show();
        }
        
        /// <summary>
        /// The flag is cleared before the base hides the panel.
        /// </summary>
        public override void Hide()
        {
            mIsVisible.Value = false;
            
            base.Hide();
        }

        /// <summary>
        /// The shop groups, badge, league group and achievement lock start hidden; later bindings
        /// enable them: LeagueGroup once a tier arrives, the currency groups once the selected
        /// content qualifies.
        /// </summary>
        protected override void InitializeLogicClass()
        {
            SCGroup.IsEnabled = false;
            HCGroup.IsEnabled = false;
            BadgeGroup.IsEnabled = false;
            LeagueGroup.IsEnabled = false;
            AchievementLockGroup.IsEnabled = false;
        }

        /// <summary>
        /// Dependencies are stored first because the bindings, their callbacks and
        /// SetUpLeagueProgressionPanel read these fields; every binding is registered before
        /// mBindings.Initialize runs at the very end.
        /// </summary>
        public void SetData(IPlayerViewModel playerViewModel, IPlayerProfileViewModel playerProfileViewModel, IAccountMetaDataViewModel accountMetaDataViewModel, IClientMasterImageViewModel clientMasterImageViewModel, Action<IUserInterfaceBase, IAnchorWrapper> addPanel, Action<IUserInterfaceBase> removePanel, IObservableVariable<IContentViewModel> selectedContent, IUIContext uiContext)
        {
            mUiContext = uiContext;
            mRemovePanel = removePanel;
            mPlayerViewModel = playerViewModel;
            mPlayerProfileViewModel = playerProfileViewModel;
            mSelectedContent = selectedContent;
            mClientMasterImageViewModel = clientMasterImageViewModel;
            mAddPanel = addPanel;
            // The logic game object is unwrapped to its underlying game object and wrapped in a
            // DynamicAnchorWrapper, so the nested panel can be added through the plain addPanel
            // callback.
            mAddPanelAdvanced = (parent, gameObject) => addPanel(parent, new DynamicAnchorWrapper(gameObject.ConnectorComponent.GameObject, false));
            // Update score in order to make sure that we show the latest data in the profile at all times.
            playerViewModel.PlayerSeasonViewModel.RefreshScore();

            mBindings.Bind(playerViewModel.DisplayName, Element.Text(PlayerName));
            // OnCurrentTierChanged only ever enables LeagueGroup; nothing here disables it again.
            mBindings.BindHierarchicalNotNull(playerViewModel.PlayerSeasonViewModel.CurrentTier, OnCurrentTierChanged);
            // Experience and required experience are combined into one string; a change to either
            // value rebuilds the text through CreateExperienceText.
            mBindings.MultiBind(accountMetaDataViewModel.Experience, accountMetaDataViewModel.ExperienceRequired, (s) => ExperienceText.Text = s, CreateExperienceText);
            // Each new selected content runs OnMasterImageContentChanged, which adds its bindings
            // to the repository that callback receives.
            mBindings.BindHierarchicalNotNull(selectedContent, OnMasterImageContentChanged);

            // The avatar first shows the stored master image path, until a content selection
            // replaces the texture.
            mBindings.Bind(mClientMasterImageViewModel.MasterImagePath, Image.Texture(AvatarIcon));
            mBindings.BindOnce(true, Image.SaturationToBool(AvatarIcon));

            // The achievement lock and both currency groups are disabled again through the
            // bindings, in addition to InitializeLogicClass.
            mBindings.BindOnce(false, Element.Enabled(AchievementLockGroup));
            
            mBindings.BindOnce(false, Element.Enabled(SCGroup));
            mBindings.BindOnce(false, Element.Enabled(HCGroup));

            // Clears any earlier selection on the shared observable before the shop info bindings
            // are made and initialized; the caller's object is changed, so other holders of it
            // also see null.
            mSelectedContent.Value = null;
            
            // The soft and hard currency bindings both write to the same BadgeIcon and BadgeLabel.
            mBindings.BindSoftCurrencyShopInfo(mSelectedContent, SCGroup, NewPriceSCLabel, NewPriceSCBackground, NewPriceSCFrame, NewPriceSCIcon, OldPriceSCGroup, OldPriceSCLabel, BadgeIcon, BadgeLabel, mUiContext.Config);
            mBindings.BindHardCurrencyShopInfo(mSelectedContent, HCGroup, NewPriceHCLabel, NewPriceHCBackground, NewPriceHCFrame, NewPriceHCIcon, OldPriceHCGroup, OldPriceHCLabel, BadgeIcon, BadgeLabel, mUiContext.Config);

            // Needs mAddPanelAdvanced from above and must run before Initialize, so that its
            // bindings are initialized together with the rest.
            SetUpLeagueProgressionPanel();

            mBindings.Initialize();
        }

        /// <summary>
        /// The nested panel is created without an asset bundle, added at Anchor_LeagueProgression
        /// and given a depth one above this panel's, so it sorts in front of it.
        /// </summary>
        private void SetUpLeagueProgressionPanel()
        {
            var leagueProgressionPanelLogic = new LeagueProgressionPanelLogic(null);
            mAddPanelAdvanced(leagueProgressionPanelLogic, Anchor_LeagueProgression);
            leagueProgressionPanelLogic.Panel.Depth = PlayerProfilePanel.Depth + 1;

            // Visibility is set once, from whether a tier exists at this moment; with a null tier
            // the nested panel stays hidden until OnCurrentTierChange shows it.
            mBindings.BindOnce(mPlayerViewModel.PlayerSeasonViewModel.CurrentTier.Value != null, Utilities.Panel.Visible(leagueProgressionPanelLogic));
            // On each tier change the nested panel is shown and receives its data again.
            mBindings.BindHierarchicalNotNull(mPlayerViewModel.PlayerSeasonViewModel.CurrentTier, (lt, br) => OnCurrentTierChange(leagueProgressionPanelLogic));
        }

        /// <summary>
        /// Passes on the same callbacks, player view model, visibility flag and UI context that
        /// this panel got in SetData; it runs again on every tier change.
        /// </summary>
        private void OnCurrentTierChange(LeagueProgressionPanelLogic leagueProgressionPanelLogic)
        {
            Utilities.Panel.Visible(leagueProgressionPanelLogic)(true);
            leagueProgressionPanelLogic.SetData(mAddPanel, mRemovePanel, mPlayerViewModel, mIsVisible, mUiContext);
        }

        /// <summary>
        /// A required value of zero or less is treated as the maximum level and xp is ignored. For
        /// example, xp 350 with xpRequired 1000 translates the current-experience key with 350 and
        /// 1000, while xpRequired 0 gives the max-level key.
        /// </summary>
        private static string CreateExperienceText(int xp, int xpRequired)
        {
            return (xpRequired <= 0) ? LocalizationManager.Instance.TranslateText("PlayerProfile_Experience_MaxLevel") : LocalizationManager.Instance.TranslateText("PlayerProfile_Experience_Current", xp, xpRequired);
        }

        /// <summary>
        /// Enables the league group for any tier; the tier and repository arguments are not read.
        /// </summary>
        private void OnCurrentTierChanged(LeagueTier leagueTier, BindingRepository bindingRepository)
        {
            LeagueGroup.IsEnabled = true;
        }

        /// <summary>
        /// Runs for each newly selected content; all bindings made here go into the repository
        /// passed in, not into mBindings.
        /// </summary>
        private void OnMasterImageContentChanged(IContentViewModel contentViewModel, BindingRepository bindingRepository)
        {
            // Writes the content icon straight into the avatar, replacing the texture set from the
            // master image path.
            Image.Texture(AvatarIcon)(contentViewModel.Icon);

            bindingRepository.BindAchievementInfoExtended(contentViewModel, AchievementLockIcon, AchievementLockText, AchievementLockDescription, AchievementLockGroup);

            // Content without shop data gets no saturation or price bindings, so the avatar
            // saturation and both currency groups keep their earlier state.
            if (contentViewModel.ShopData != null)
            {
                if (contentViewModel.IsOwned.Value)
                {
                    // Owned content becomes the master image at once; long.Parse throws if the
                    // shop identifier is not a whole number in the long range.
                    mClientMasterImageViewModel.SetMasterImage(long.Parse(contentViewModel.ShopData.Identifier));
                }

                // Saturation is true when the content is owned or its requirements are fulfilled;
                // for example, not owned and not fulfilled gives false.
                bindingRepository.MultiBind(contentViewModel.IsOwned, contentViewModel.ShopData.RequirementsFullfilled, Image.SaturationToBool(AvatarIcon), (owned, fulFilled) => ( owned || fulFilled) ? true : false);
                // The soft currency group is bound only when a soft currency price exists; it is
                // then enabled for content that is fulfilled but not owned, so owning it hides the
                // group again.
                if (contentViewModel.ShopData.SoftCurrencyOriginalPrice > 0)
                {
                    bindingRepository.MultiBind(contentViewModel.IsOwned, contentViewModel.ShopData.RequirementsFullfilled, Element.Enabled(SCGroup), (owned, fulFilled) => fulFilled && !owned && contentViewModel.ShopData != null);
                }

                // Same rule as the soft currency group, applied to the hard currency price and
                // HCGroup.
                if (contentViewModel.ShopData.HardCurrencyOriginalPrice > 0)
                {
                    bindingRepository.MultiBind(contentViewModel.IsOwned, contentViewModel.ShopData.RequirementsFullfilled, Element.Enabled(HCGroup), (owned, fulFilled) => fulFilled && !owned && contentViewModel.ShopData != null);
                }
            }
            
        }
    }
}
