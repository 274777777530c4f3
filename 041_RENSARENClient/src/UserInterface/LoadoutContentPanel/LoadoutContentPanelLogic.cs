/*
 * Drives one content card in a loadout or shop list. The constructor wraps every widget of the
 * card prefab by its scene path. One of four SetData overloads (ship, shell, character, shell
 * package) then fills stats, prices and skin stars and registers bindings in mBindings, and ends
 * in CommonSetData, which wires the shared visuals, click selection and bind initialization. The
 * card's look is a three-way ContentState chosen by lambdas over ownership, requirements and
 * loadout availability, and SetState applies it by recoloring labels, stat icons and backgrounds
 * and swapping the frame texture. mIsLoadout switches between loadout and shop behaviour and is
 * read again each time a bound lambda is evaluated.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Unity.Implementations;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.NGUI.DataBinding;
using JsonFx.Json;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.LoadoutContentPanel;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.Client.UserInterface.LoadoutContentStarPanel;
using RENSAREN.Client.UserInterface.Utilities;
using Dalvevio.Unity.LocalizationManagment;
using AssetBundle = UnityEngine.AssetBundle;
using Color = UnityEngine.Color;

namespace RENSAREN.Client.UserInterface.LoadoutContentPanel
{
	public class LoadoutContentPanelLogic : AParsedUserInterfaceBase, ILoadoutContentPanel
	{
		/// <summary>
		/// Visual state of the card; SetState maps Locked to Desaturated(), Sepia to SepiaTinted()
		/// and Saturated to Saturated().
		/// </summary>
		public enum ContentState
		{
			Locked,
			Sepia,
			Saturated
		}

		/// <summary>
		/// Owns every binding registered by the SetData overloads; Dispose releases them before the
		/// base panel is disposed.
		/// </summary>
		private readonly BindingRepository mBindings = new BindingRepository();
		/// <summary>
		/// True in loadout mode, false in shop mode (IsShop is its negation); lambdas bound in
		/// CommonSetData read it when they run, not when they are bound.
		/// </summary>
		private bool mIsLoadout;
		/// <summary>
		/// Stat icon sprite name prefixes set by each overload; SetIconSuffixes appends a state
		/// suffix, e.g. "icon_health" + "_colored" gives "icon_health_colored". Prefixes an
		/// overload does not set keep their earlier value, or null, which C# concatenation treats
		/// as empty, giving "_colored".
		/// </summary>
		private string mStat01IconNamePrefix;
		private string mStat02IconNamePrefix;
		private string mStat03IconNamePrefix;
		/// <summary>
		/// Content of the last CommonSetData call; the three tint methods read its CardFrameTexture
		/// to pick the frame image.
		/// </summary>
		private IContentViewModel mContent;
		bool IsShop { get { return !mIsLoadout; } }
		private IUIContext mUiContext;

		/// <summary>
		/// Shared constant true observable, used as the requirements source whenever content has no
		/// ShopData so the state logic treats requirements as met.
		/// </summary>
		private static readonly IObservableValue<bool> sRequirementsAlwaysFulfilled = new ObservableBool(true);

		/// <summary>
		/// Each element property wraps the widget at the path given in CreateLogicInstances and is
		/// assigned only there.
		/// </summary>
		public ILogicPanel LoadoutContentPanel { get; private set; }
		public ILogicTweener IntroTween { get; private set; }
		public ILogicTweener OutroTween { get; private set; }
		public ILogicSprite PressedBorder { get; private set; }
		public ILogicGameObject ScaleGroup { get; private set; }
		public ILogicGameObject AchievementLockGroup { get; private set; }
		public ILogicLabel AchievementLockText { get; private set; }
		public ILogicGameObject BackgroundGroup { get; private set; }
		public ILogicSimpleTexture FrameShadow { get; private set; }
		public ILogicTable ContentTable { get; private set; }
		public ILogicButton Button { get; private set; }
		public ILogicGameObject Stat01Group { get; private set; }
		public ILogicLabel Stat01Label { get; private set; }
		public ILogicSprite Stat01Background { get; private set; }
		public ILogicSprite Stat01Icon { get; private set; }
		public ILogicGameObject Stat02Group { get; private set; }
		public ILogicLabel Stat02Label { get; private set; }
		public ILogicSprite Stat02Background { get; private set; }
		public ILogicSprite Stat02Icon { get; private set; }
		public ILogicGameObject Stat03Group { get; private set; }
		public ILogicLabel Stat03Label { get; private set; }
		public ILogicSprite Stat03Background { get; private set; }
		public ILogicSprite Stat03Icon { get; private set; }
		public ILogicSimpleTexture Icon { get; private set; }
		public ILogicGameObject InLoadoutGroup { get; private set; }
		public ILogicSimpleTexture Badge { get; private set; }
		public ILogicLabel BadgeText { get; private set; }
		public ILogicSimpleTexture Glow { get; private set; }
		public ILogicSprite Trial { get; private set; }
		public ILogicGameObject NotificationGroup { get; private set; }
		public ILogicGameObject PriceGroup { get; private set; }
		public ILogicGameObject HCGroup { get; private set; }
		public ILogicLabel HCPrice { get; private set; }
		public ILogicGameObject SCGroup { get; private set; }
		public ILogicLabel SCPrice { get; private set; }
		public ILogicGameObject ShellGroup { get; private set; }
		public ILogicLabel TotalShells { get; private set; }
		public ILogicLabel Description { get; private set; }
		public ILogicLabel Name { get; private set; }
		public ILogicSimpleTexture Frame { get; private set; }

		/// <summary>
		/// Hands the prefab path and asset bundle to the base class, then builds all element
		/// wrappers so they exist before any SetData call.
		/// </summary>
		public LoadoutContentPanelLogic(AssetBundle source)
			: base("UserInterface/MetaUI/Panels/LoadoutContentPanel", source)
		{
			CreateLogicInstances();
		}

		/// <summary>
		/// The root panel is created first with a null parent because every other wrapper takes it
		/// as parent. Each wrapper is then added both to LogicElementList and to the panel's
		/// Children, flat, even where its path nests under another element (BadgeText under Badge,
		/// for example).
		/// </summary>
		private void CreateLogicInstances()
		{
			LogicElementList = new List<ILogicElement>();
			LoadoutContentPanel = new LogicPanel           (null             , "/LoadoutContentPanel/LoadoutContentPanel");
			// Publishes the root as the base class Panel.
			Panel = LoadoutContentPanel;
			IntroTween = new LogicTweener                      (LoadoutContentPanel, "/LoadoutContentPanel/IntroTween"); LogicElementList.Add(IntroTween); LoadoutContentPanel.Children.Add(IntroTween);
			OutroTween = new LogicTweener                      (LoadoutContentPanel, "/LoadoutContentPanel/OutroTween"); LogicElementList.Add(OutroTween); LoadoutContentPanel.Children.Add(OutroTween);
			PressedBorder = new LogicSprite                      (LoadoutContentPanel, "/LoadoutContentPanel/PressedBorder"); LogicElementList.Add(PressedBorder); LoadoutContentPanel.Children.Add(PressedBorder);
			ScaleGroup = new LogicGameObject                  (LoadoutContentPanel, "/LoadoutContentPanel/ScaleGroup"); LogicElementList.Add(ScaleGroup); LoadoutContentPanel.Children.Add(ScaleGroup);
			AchievementLockGroup = new LogicGameObject                  (LoadoutContentPanel, "/LoadoutContentPanel/ScaleGroup/SubScaleGroup/AchievementLockGroup"); LogicElementList.Add(AchievementLockGroup); LoadoutContentPanel.Children.Add(AchievementLockGroup);
			AchievementLockText = new LogicLabel                       (LoadoutContentPanel, "/LoadoutContentPanel/ScaleGroup/SubScaleGroup/AchievementLockGroup/AchievementLockText"); LogicElementList.Add(AchievementLockText); LoadoutContentPanel.Children.Add(AchievementLockText);
			BackgroundGroup = new LogicGameObject                  (LoadoutContentPanel, "/LoadoutContentPanel/ScaleGroup/SubScaleGroup/BackgroundGroup"); LogicElementList.Add(BackgroundGroup); LoadoutContentPanel.Children.Add(BackgroundGroup);
			FrameShadow = new LogicSimpleTexture               (LoadoutContentPanel, "/LoadoutContentPanel/ScaleGroup/SubScaleGroup/BackgroundGroup/FrameShadow"); LogicElementList.Add(FrameShadow); LoadoutContentPanel.Children.Add(FrameShadow);
			ContentTable = new LogicTable                      (LoadoutContentPanel, "/LoadoutContentPanel/ScaleGroup/SubScaleGroup/BackgroundGroup/StarsGroup/ContentTable"); LogicElementList.Add(ContentTable); LoadoutContentPanel.Children.Add(ContentTable);
			Button = new LogicButton                       (LoadoutContentPanel, "/LoadoutContentPanel/ScaleGroup/SubScaleGroup/Button"); LogicElementList.Add(Button); LoadoutContentPanel.Children.Add(Button);
			Stat01Group = new LogicGameObject                  (LoadoutContentPanel, "/LoadoutContentPanel/ScaleGroup/SubScaleGroup/ContentGroup/StatsGroup/Stat01Group"); LogicElementList.Add(Stat01Group); LoadoutContentPanel.Children.Add(Stat01Group);
			Stat01Label = new LogicLabel                       (LoadoutContentPanel, "/LoadoutContentPanel/ScaleGroup/SubScaleGroup/ContentGroup/StatsGroup/Stat01Group/Stat01Label"); LogicElementList.Add(Stat01Label); LoadoutContentPanel.Children.Add(Stat01Label);
			Stat01Background = new LogicSprite                      (LoadoutContentPanel, "/LoadoutContentPanel/ScaleGroup/SubScaleGroup/ContentGroup/StatsGroup/Stat01Group/Stat01Background"); LogicElementList.Add(Stat01Background); LoadoutContentPanel.Children.Add(Stat01Background);
			Stat01Icon = new LogicSprite                      (LoadoutContentPanel, "/LoadoutContentPanel/ScaleGroup/SubScaleGroup/ContentGroup/StatsGroup/Stat01Group/ScaleGroup/Stat01Icon"); LogicElementList.Add(Stat01Icon); LoadoutContentPanel.Children.Add(Stat01Icon);
			Stat02Group = new LogicGameObject                  (LoadoutContentPanel, "/LoadoutContentPanel/ScaleGroup/SubScaleGroup/ContentGroup/StatsGroup/Stat02Group"); LogicElementList.Add(Stat02Group); LoadoutContentPanel.Children.Add(Stat02Group);
			Stat02Label = new LogicLabel                       (LoadoutContentPanel, "/LoadoutContentPanel/ScaleGroup/SubScaleGroup/ContentGroup/StatsGroup/Stat02Group/Stat02Label"); LogicElementList.Add(Stat02Label); LoadoutContentPanel.Children.Add(Stat02Label);
			Stat02Background = new LogicSprite                      (LoadoutContentPanel, "/LoadoutContentPanel/ScaleGroup/SubScaleGroup/ContentGroup/StatsGroup/Stat02Group/Stat02Background"); LogicElementList.Add(Stat02Background); LoadoutContentPanel.Children.Add(Stat02Background);
			Stat02Icon = new LogicSprite                      (LoadoutContentPanel, "/LoadoutContentPanel/ScaleGroup/SubScaleGroup/ContentGroup/StatsGroup/Stat02Group/ScaleGroup/Stat02Icon"); LogicElementList.Add(Stat02Icon); LoadoutContentPanel.Children.Add(Stat02Icon);
			Stat03Group = new LogicGameObject                  (LoadoutContentPanel, "/LoadoutContentPanel/ScaleGroup/SubScaleGroup/ContentGroup/StatsGroup/Stat03Group"); LogicElementList.Add(Stat03Group); LoadoutContentPanel.Children.Add(Stat03Group);
			Stat03Label = new LogicLabel                       (LoadoutContentPanel, "/LoadoutContentPanel/ScaleGroup/SubScaleGroup/ContentGroup/StatsGroup/Stat03Group/Stat03Label"); LogicElementList.Add(Stat03Label); LoadoutContentPanel.Children.Add(Stat03Label);
			Stat03Background = new LogicSprite                      (LoadoutContentPanel, "/LoadoutContentPanel/ScaleGroup/SubScaleGroup/ContentGroup/StatsGroup/Stat03Group/Stat03Background"); LogicElementList.Add(Stat03Background); LoadoutContentPanel.Children.Add(Stat03Background);
			Stat03Icon = new LogicSprite                      (LoadoutContentPanel, "/LoadoutContentPanel/ScaleGroup/SubScaleGroup/ContentGroup/StatsGroup/Stat03Group/ScaleGroup/Stat03Icon"); LogicElementList.Add(Stat03Icon); LoadoutContentPanel.Children.Add(Stat03Icon);
			Icon = new LogicSimpleTexture               (LoadoutContentPanel, "/LoadoutContentPanel/ScaleGroup/SubScaleGroup/ContentGroup/Icon"); LogicElementList.Add(Icon); LoadoutContentPanel.Children.Add(Icon);
			InLoadoutGroup = new LogicGameObject                  (LoadoutContentPanel, "/LoadoutContentPanel/ScaleGroup/SubScaleGroup/InLoadoutGroup"); LogicElementList.Add(InLoadoutGroup); LoadoutContentPanel.Children.Add(InLoadoutGroup);
			Badge = new LogicSimpleTexture               (LoadoutContentPanel, "/LoadoutContentPanel/ScaleGroup/SubScaleGroup/HighlightGroup/BadgeGroup/ScaleGroup/Badge"); LogicElementList.Add(Badge); LoadoutContentPanel.Children.Add(Badge);
			BadgeText = new LogicLabel                       (LoadoutContentPanel, "/LoadoutContentPanel/ScaleGroup/SubScaleGroup/HighlightGroup/BadgeGroup/ScaleGroup/Badge/BadgeText"); LogicElementList.Add(BadgeText); LoadoutContentPanel.Children.Add(BadgeText);
			Glow = new LogicSimpleTexture               (LoadoutContentPanel, "/LoadoutContentPanel/ScaleGroup/SubScaleGroup/HighlightGroup/Glow"); LogicElementList.Add(Glow); LoadoutContentPanel.Children.Add(Glow);
			Trial = new LogicSprite                      (LoadoutContentPanel, "/LoadoutContentPanel/ScaleGroup/SubScaleGroup/HighlightGroup/TrialGroup/ScaleGroup/Trial"); LogicElementList.Add(Trial); LoadoutContentPanel.Children.Add(Trial);
			NotificationGroup = new LogicGameObject                  (LoadoutContentPanel, "/LoadoutContentPanel/ScaleGroup/SubScaleGroup/HighlightGroup/OffsetParent/NotificationGroup"); LogicElementList.Add(NotificationGroup); LoadoutContentPanel.Children.Add(NotificationGroup);
			PriceGroup = new LogicGameObject                  (LoadoutContentPanel, "/LoadoutContentPanel/ScaleGroup/SubScaleGroup/PriceGroup"); LogicElementList.Add(PriceGroup); LoadoutContentPanel.Children.Add(PriceGroup);
			HCGroup = new LogicGameObject                  (LoadoutContentPanel, "/LoadoutContentPanel/ScaleGroup/SubScaleGroup/PriceGroup/HCGroup"); LogicElementList.Add(HCGroup); LoadoutContentPanel.Children.Add(HCGroup);
			HCPrice = new LogicLabel                       (LoadoutContentPanel, "/LoadoutContentPanel/ScaleGroup/SubScaleGroup/PriceGroup/HCGroup/HCPrice"); LogicElementList.Add(HCPrice); LoadoutContentPanel.Children.Add(HCPrice);
			SCGroup = new LogicGameObject                  (LoadoutContentPanel, "/LoadoutContentPanel/ScaleGroup/SubScaleGroup/PriceGroup/SCGroup"); LogicElementList.Add(SCGroup); LoadoutContentPanel.Children.Add(SCGroup);
			SCPrice = new LogicLabel                       (LoadoutContentPanel, "/LoadoutContentPanel/ScaleGroup/SubScaleGroup/PriceGroup/SCGroup/SCPrice"); LogicElementList.Add(SCPrice); LoadoutContentPanel.Children.Add(SCPrice);
			ShellGroup = new LogicGameObject                  (LoadoutContentPanel, "/LoadoutContentPanel/ScaleGroup/SubScaleGroup/ShellGroup"); LogicElementList.Add(ShellGroup); LoadoutContentPanel.Children.Add(ShellGroup);
			TotalShells = new LogicLabel                       (LoadoutContentPanel, "/LoadoutContentPanel/ScaleGroup/SubScaleGroup/ShellGroup/TotalShells"); LogicElementList.Add(TotalShells); LoadoutContentPanel.Children.Add(TotalShells);
			Description = new LogicLabel                       (LoadoutContentPanel, "/LoadoutContentPanel/ScaleGroup/SubScaleGroup/TextGroup/Description"); LogicElementList.Add(Description); LoadoutContentPanel.Children.Add(Description);
			Name = new LogicLabel                       (LoadoutContentPanel, "/LoadoutContentPanel/ScaleGroup/SubScaleGroup/TextGroup/Name"); LogicElementList.Add(Name); LoadoutContentPanel.Children.Add(Name);
			Frame = new LogicSimpleTexture               (LoadoutContentPanel, "/LoadoutContentPanel/ScaleGroup/SubScaleGroup/Frame"); LogicElementList.Add(Frame); LoadoutContentPanel.Children.Add(Frame);
		}

		/// <summary>
		/// Releases the bindings first so no callback reaches widgets after base disposal.
		/// </summary>
		public override void Dispose ()
		{
			mBindings.Dispose();
			base.Dispose();
		}

		/// <summary>
		/// Nothing to do here; all element creation happens in the constructor and all data setup
		/// in SetData.
		/// </summary>
		protected override void InitializeLogicClass()
		{
		}

		/// <summary>
		/// Stores the UI context, then hides or disables every optional part so each overload only
		/// re-enables what its content type uses. Later bindings may show some of them again, e.g.
		/// Trial, Glow or PressedBorder.
		/// </summary>
		private void CommonInitialize(IUIContext uiContext)
		{
			mUiContext = uiContext;
			ShellGroup.IsEnabled = false;
			AchievementLockGroup.IsEnabled = false;
			SCGroup.IsEnabled = false;
			HCGroup.IsEnabled = false;
			Trial.Visible = false;
			Glow.Visible = false;
			NotificationGroup.Visible = false;
			Badge.Visible = false;
			InLoadoutGroup.IsEnabled = false;
			PressedBorder.Visible = false;
			PriceGroup.IsEnabled = false;
			Stat01Group.IsEnabled = false;
			Stat02Group.IsEnabled = false;
			Stat03Group.IsEnabled = false;
		}

		/// <summary>
		/// Adds one star subpanel to ContentTable per non-default skin, e.g. four skins of which
		/// one matches DefaultSkinData give three stars. It passes mUiContext, so it must run after
		/// CommonInitialize.
		/// </summary>
		private void SetupSkinCountStars(ISkinnableContentViewModel contentViewModel)
		{
			// The table is only added to here, so repeated calls on the same panel add further
			// stars.
			foreach (ISkinContentViewModel skin in contentViewModel.Skins)
			{
				if (skin.SkinPresentationData == contentViewModel.DefaultSkinData)
					continue;

				var skinCounterPanel = new LoadoutContentStarPanelLogic(null);
				ContentTable.Add(skinCounterPanel);
				skinCounterPanel.SetData(skin, mUiContext);
			}
		}

		/// <summary>
		/// Ship card: one stat (health), hidden on the skin tab, plus price, skin stars and state.
		/// mIsLoadout and CommonInitialize come first because IsShop and the stat group enabling
		/// depend on them.
		/// </summary>
		public void SetData(IShipContentViewModel contentViewModel,
		                    IObservableVariable<IContentViewModel> selectedContent, bool isLoadout, bool isSkinTab, IUserInterfaceBase loadoutContentActivePanel, IUserInterfaceBase loadoutContentInfoPanel, IUIContext uiContext)
		{
			mIsLoadout = isLoadout;
			CommonInitialize(uiContext);
			Stat01Group.IsEnabled = !isSkinTab;
			mStat01IconNamePrefix = "icon_health";
			// Hitpoints is bound once through Number.ToString into the first stat label.
			mBindings.BindOnce(contentViewModel.Hitpoints, Element.Text(Stat01Label), Number.ToString);
			
			// The flag argument here is true in loadout mode or on the skin tab.
			mBindings.BindCurrencyGroup(contentViewModel, PriceGroup, SCGroup, HCGroup, SCPrice, HCPrice, mIsLoadout || isSkinTab, null, Badge, BadgeText);
			SetupSkinCountStars(contentViewModel);
			CommonSkinnableSetData(contentViewModel, isSkinTab);
			CommonSetData(contentViewModel, selectedContent, isSkinTab, loadoutContentActivePanel, loadoutContentInfoPanel);
		}

		/// <summary>
		/// Shop mode only: the card's state follows both the requirements and the ownership
		/// observables, with the skin tab allowing Sepia. In loadout mode CommonSetData binds the
		/// state instead.
		/// </summary>
		private void CommonSkinnableSetData(ISkinnableContentViewModel content, bool isSkinTab)
		{
			if (IsShop)
			{
				// Falls back to the always-true observable when there is no ShopData.
				IObservableValue<bool> requirementsFulfilled = sRequirementsAlwaysFulfilled;
				if (content.ShopData != null)
					requirementsFulfilled = content.ShopData.RequirementsFullfilled;
				// MultiBind re-evaluates SelectSkinnableContentState whenever either source
				// changes and feeds the result to SetState.
				mBindings.MultiBind(requirementsFulfilled, content.IsOwned, SetState,
				                    (f, o) => SelectSkinnableContentState(f, o, isSkinTab));
			}
		}

		/// <summary>
		/// Not owned and requirements unmet gives Locked. Not owned, requirements met and skin tab
		/// gives Sepia. Everything else gives Saturated, e.g. owned with unmet requirements, or not
		/// owned with met requirements outside the skin tab.
		/// </summary>
		private ContentState SelectSkinnableContentState(bool requirementsFulfilled, bool isOwned, bool isSkinTab)
		{
			if (!isOwned && !requirementsFulfilled)
				return ContentState.Locked;

			if (!isOwned && isSkinTab)
				return ContentState.Sepia;

			return ContentState.Saturated;
		}

		/// <summary>
		/// Shell card: one stat showing the skill's aether cost, the shell group shown with
		/// TotalShells hidden, and Badge disabled. Its shop state has no Sepia: met requirements
		/// give Saturated, otherwise Locked.
		/// </summary>
		public void SetData(IShellContentViewModel contentViewModel,
		                    IObservableVariable<IContentViewModel> selectedContent, bool isLoadout, IUserInterfaceBase loadoutContentActivePanel, IUserInterfaceBase loadoutContentInfoPanel, IUIContext uiContext)
		{
			mIsLoadout = isLoadout;
			CommonInitialize(uiContext);
			Stat01Group.IsEnabled = true;
			mStat01IconNamePrefix = "icon_aether";
			mBindings.BindOnce(contentViewModel.Skill.AetherCosts, Element.Text(Stat01Label), Number.ToString);
			ShellGroup.IsEnabled = true;
			// Disabling Badge here keeps the shell card badge-free even though BindCurrencyGroup
			// and CommonSetData still receive it.
			Badge.IsEnabled = false;
			mBindings.BindCurrencyGroup(contentViewModel, PriceGroup, SCGroup, HCGroup, SCPrice, HCPrice, mIsLoadout, null, Badge, BadgeText);
			if (IsShop)
			{
				IObservableValue<bool> requirementsFulfilled = sRequirementsAlwaysFulfilled;
				if (contentViewModel.ShopData != null)
					requirementsFulfilled = contentViewModel.ShopData.RequirementsFullfilled;
				mBindings.Bind(requirementsFulfilled, SetState,
				       fulfilled => fulfilled ? ContentState.Saturated : ContentState.Locked);
			}
			// The total-shells label is hidden directly, not bound, while its group stays enabled.
			Element.Visible(TotalShells).Invoke(false);
			// Passes false for the skins-tab flag, since shells have no skin tab.
			CommonSetData(contentViewModel, selectedContent, false, loadoutContentActivePanel, loadoutContentInfoPanel);
		}

		/// <summary>
		/// Character card: three stats (damage, health, movement) that are all hidden on the skin
		/// tab, plus price, skin stars and state like the ship card.
		/// </summary>
		public void SetData(ICharacterContentViewModel contentViewModel,
		                    IObservableVariable<IContentViewModel> selectedContent, bool isLoadout, bool isSkinTab, IUserInterfaceBase loadoutContentActivePanel, IUserInterfaceBase loadoutContentInfoPanel, IUIContext uiContext)
		{
			mIsLoadout = isLoadout;
			CommonInitialize(uiContext);
			Stat01Group.IsEnabled = !isSkinTab;
			Stat02Group.IsEnabled = !isSkinTab;
			Stat03Group.IsEnabled = !isSkinTab;
			mStat01IconNamePrefix = "icon_damage";
			mStat02IconNamePrefix = "icon_health";
			mStat03IconNamePrefix = "icon_movement";
			// BaseSkillDamage is bound without a converter, unlike the other two stats.
			mBindings.BindOnce(contentViewModel.BaseSkillDamage, Element.Text(Stat01Label));
			mBindings.BindOnce(contentViewModel.Hitpoints, Element.Text(Stat02Label), Number.ToString);
			mBindings.BindOnce(contentViewModel.MovementRange, Element.Text(Stat03Label), Number.ToString);
			mBindings.BindCurrencyGroup(contentViewModel, PriceGroup, SCGroup, HCGroup, SCPrice, HCPrice, mIsLoadout || isSkinTab, null, Badge, BadgeText);
			SetupSkinCountStars(contentViewModel);
			CommonSkinnableSetData(contentViewModel, isSkinTab);
			CommonSetData(contentViewModel, selectedContent, isSkinTab, loadoutContentActivePanel, loadoutContentInfoPanel);
		}

		/// <summary>
		/// Shell package card: no stats, only prices and, in shop mode, the requirement-based
		/// Locked or Saturated state.
		/// </summary>
		public void SetData(IShellPackageContentViewModel content,
		                    IObservableVariable<IContentViewModel> selectedContent, bool isLoadout, IUserInterfaceBase loadoutContentActivePanel, IUserInterfaceBase loadoutContentInfoPanel, IUIContext uiContext)
		{
			mIsLoadout = isLoadout;
			CommonInitialize(uiContext);
			mBindings.BindCurrencyGroup(content, PriceGroup, SCGroup, HCGroup, SCPrice, HCPrice, mIsLoadout, null, Badge, BadgeText);
			if (IsShop)
			{
				IObservableValue<bool> requirementsFulfilled = sRequirementsAlwaysFulfilled;
				if (content.ShopData != null)
					requirementsFulfilled = content.ShopData.RequirementsFullfilled;
				mBindings.Bind(requirementsFulfilled, SetState,
				               fulfilled => fulfilled ? ContentState.Saturated : ContentState.Locked);
			}
			CommonSetData(content, selectedContent, false, loadoutContentActivePanel, loadoutContentInfoPanel);
		}

		/// <summary>
		/// Shared tail of every overload. It binds the frame shadow, trial marker, loadout
		/// highlight, name, description, price color, badge and glow, the state in loadout mode,
		/// click selection and button enabling, then initializes the bindings. mContent is set
		/// first because the tint methods read it.
		/// </summary>
		private void CommonSetData(IContentViewModel content,
		                           IObservableVariable<IContentViewModel> selectedContent, bool isSkinsTab, IUserInterfaceBase loadoutContentActivePanel, IUserInterfaceBase loadoutContentInfoPanel)
		{
			mContent = content;
			mBindings.BindOnce(content.CardFrameTexture, Image.Texture(FrameShadow), IconPathes.FrameShadow);
			// Trial marker shows only for trial content outside the skins tab.
			mBindings.Bind(content.IsTrial, Element.Visible(Trial), isTrial => isTrial && !isSkinsTab);
			// The next three bindings only react in loadout mode: content used in the loadout gets
			// the pressed border, the in-loadout group, and ScaleGroup shrunk to 0.9; otherwise
			// the scale stays 1.
			mBindings.Bind(content.UsedInLoadout, Element.Visible(PressedBorder), used => used && mIsLoadout);
			mBindings.Bind(content.UsedInLoadout, Element.Enabled(InLoadoutGroup), used => used && mIsLoadout);
			mBindings.Bind(content.UsedInLoadout, Element.Scale(ScaleGroup), used => used && mIsLoadout ? .9f : 1f);
			// The name is translated and uppercased once at setup; it is not bound to later
			// language changes.
			mBindings.BindOnce(LocalizationManager.Instance.TranslateText(content.Name).ToUpper(), Element.Text(Name));
			mBindings.BindLocalizedTextOnce(content.RoleDescription, Element.Text(Description));

			// White for affordable and a red tint for unaffordable soft-currency prices; the
			// binding exists only when there is ShopData.
			Color enabledColor = new Color(1.0f, 1.0f, 1.0f);
			Color disabledColor = new Color(1.0f, 0.058823529f, 0.058823529f);
			if (content.ShopData != null)
				mBindings.Bind(content.ShopData.IsAffordableWithSoftCurrency, Element.Color(SCPrice).Alternate(enabledColor, disabledColor));

			// Badge visibility follows ownership through BadgesAreActive, so buying the item hides
			// it.
			mBindings.Bind(content.IsOwned,  Element.Visible(Badge), owned => BadgesAreActive(content, owned, isSkinsTab));

			// In shop mode ItemIsUnseenInLoadout is always false, and in loadout mode
			// BadgesAreActive is always false. The glow therefore means "shop badge" in the shop
			// and "not yet seen" in the loadout.
			mBindings.MultiBind(content.IsOwned, content.HasBeenSeen, Element.Visible(Glow),
			                    (owned, seen) => BadgesAreActive(content, owned, isSkinsTab) || ItemIsUnseenInLoadout(seen));

			// The notification group uses the same rule as the glow, so both appear and disappear
			// together.
			mBindings.MultiBind(content.IsOwned, content.HasBeenSeen, Element.Visible(NotificationGroup),
			                    (owned, seen) => BadgesAreActive(content, owned, isSkinsTab) || ItemIsUnseenInLoadout(seen));

			// The glow color switches between the new-shop-item and unseen-item config colors by
			// the badge rule; in loadout mode the badge rule is always false.
			mBindings.MultiBind(content.IsOwned, content.HasBeenSeen, Element.Color(Glow).Alternate(mUiContext.Config.NewShopitemGlowcolor, mUiContext.Config.UnseenItemGlowcolor),
			                    (owned, seen) => BadgesAreActive(content, owned, isSkinsTab));

			mBindings.BindOnce(content.Icon, Image.Texture(Icon), IconPathes.Shop);

			// The requirements source is chosen once, here. With ShopData, content already owned
			// watches IsOwned, otherwise it watches RequirementsFullfilled; without ShopData it
			// uses the constant true.
			IObservableValue<bool> requirementsFulfilled = sRequirementsAlwaysFulfilled;
			if (content.ShopData != null)
				requirementsFulfilled = content.IsOwned.Value ? content.IsOwned : content.ShopData.RequirementsFullfilled;

			// Loadout state follows ownership, loadout availability and the requirements source,
			// each change re-running GetContentState into SetState.
			if (mIsLoadout)
			{
				mBindings.MultiBind(content.IsOwned, content.IsAvailableForLoadout, requirementsFulfilled, SetState,
				                (isOwned, isAvailableForLoadout, isUnlocked) => GetContentState(isUnlocked, isOwned, isAvailableForLoadout));
			}

			// Clicking writes this card's content into the shared selection variable.
			mBindings.Click(Button, () => selectedContent.Value = content);

			// The button is enabled only while neither the active panel nor the info panel is in a
			// show or hide animation.
			mBindings.MultiBind(loadoutContentActivePanel.IsShowHideAnimating, loadoutContentInfoPanel.IsShowHideAnimating, Element.Enabled(Button),
			                    (ap, ip) => !ap && !ip);
			
			// The achievement lock text and group are handed to BindAchievementLockInfoNoPrefix
			// along with the content.
			mBindings.BindAchievementLockInfoNoPrefix(content, AchievementLockText, AchievementLockGroup);
			
			// Called after every binding of this setup has been registered, so it stays the last
			// step of every SetData overload.
			mBindings.Initialize();
		}

		/// <summary>
		/// Not unlocked and not owned gives Locked; otherwise unavailable for the loadout gives
		/// Sepia; otherwise Saturated. E.g. owned but unavailable gives Sepia, and unlocked but not
		/// owned while available gives Saturated.
		/// </summary>
		private static ContentState GetContentState(bool isUnlocked, bool isOwned, bool isAvailableForLoadout)
		{
			return !isUnlocked && !isOwned ? ContentState.Locked : !isAvailableForLoadout ? ContentState.Sepia : ContentState.Saturated;
		}

		/// <summary>
		/// True only for content not yet seen while in loadout mode; in shop mode it is always
		/// false.
		/// </summary>
		private bool ItemIsUnseenInLoadout(bool seen)
		{
			return !seen && mIsLoadout;
		}

		/// <summary>
		/// Sets all three stat icon sprites to prefix plus suffix, including those of stat groups
		/// that are disabled.
		/// </summary>
		private void SetIconSuffixes(string iconSuffix)
		{
			Sprite.Texture(Stat01Icon).Invoke(mStat01IconNamePrefix + iconSuffix);
			Sprite.Texture(Stat02Icon).Invoke(mStat02IconNamePrefix + iconSuffix);
			Sprite.Texture(Stat03Icon).Invoke(mStat03IconNamePrefix + iconSuffix);
		}

		/// <summary>
		/// Applies one color to all three stat backgrounds.
		/// </summary>
		private void SetBackgroundColor(Color backgroundColor)
		{
			Stat01Background.Color = backgroundColor;
			Stat02Background.Color = backgroundColor;
			Stat03Background.Color = backgroundColor;
		}

		/// <summary>
		/// Applies one color to the three stat labels and to the name and description.
		/// </summary>
		private void SetLabelColor(Color labelColor)
		{
			Stat01Label.Color = labelColor;
			Stat02Label.Color = labelColor;
			Stat03Label.Color = labelColor;
			Name.Color = labelColor;
			Description.Color = labelColor;
		}

		/// <summary>
		/// Reaches each label's NGUI UILabel through its connector's GameObject to set the text
		/// effect, e.g. Shadow when saturated and None otherwise.
		/// </summary>
		private void SetLabelEffect(UILabel.Effect labelEffect)
		{
			Stat01Label.ConnectorComponent.GameObject.GetComponent<UILabel>().effectStyle = labelEffect;
			Stat02Label.ConnectorComponent.GameObject.GetComponent<UILabel>().effectStyle = labelEffect;
			Stat03Label.ConnectorComponent.GameObject.GetComponent<UILabel>().effectStyle = labelEffect;
			Name.ConnectorComponent.GameObject.GetComponent<UILabel>().effectStyle = labelEffect;
			Description.ConnectorComponent.GameObject.GetComponent<UILabel>().effectStyle = labelEffect;
		}

		/// <summary>
		/// True only in shop mode, outside the skins tab, for unowned content whose ShopData
		/// carries a non-empty badge. E.g. an unowned shop item with badge text gives true, and the
		/// same item once owned gives false.
		/// </summary>
		private bool BadgesAreActive(IContentViewModel content, bool owned, bool isSkinsTab)
		{
			return !mIsLoadout && !isSkinsTab && !owned && content.ShopData != null && !String.IsNullOrEmpty(content.ShopData.Badge);
		}

		/// <summary>
		/// Look for Sepia: sepia label color, dark sepia stat backgrounds, "_sepia" icons, no label
		/// shadow, background group hidden, icon sepia-tinted and unsaturated, and the sepia frame
		/// variant of mContent's frame texture.
		/// </summary>
		private void SepiaTinted()
		{
			SetLabelColor(mUiContext.Config.SepiaColor.ToUnity());
			SetBackgroundColor(mUiContext.Config.SepiaDarkColor.ToUnity());
			SetIconSuffixes("_sepia");
			SetLabelEffect(UILabel.Effect.None);
			BackgroundGroup.Visible = false;
			Image.SepiaTintingToBool(Icon).Invoke(true);
			Image.SaturationToBool(Icon).Invoke(false);
			Image.Texture(Frame).Invoke(IconPathes.FrameSepia(mContent.CardFrameTexture));
		}

		/// <summary>
		/// Look for Locked: disabled-button label color, desaturated backgrounds, "_desat" icons,
		/// no label shadow, background group hidden, icon desat-tinted and unsaturated, and the
		/// desat frame variant.
		/// </summary>
		private void Desaturated()
		{
			SetLabelColor(mUiContext.Config.ButtonDisabledColor.ToUnity());
			SetBackgroundColor(mUiContext.Config.DesatBackgroundColor.ToUnity());
			SetIconSuffixes("_desat");
			SetLabelEffect(UILabel.Effect.None);
			BackgroundGroup.Visible = false;
			Image.DesatTintingToBool(Icon).Invoke(true);
			Image.SaturationToBool(Icon).Invoke(false);
			Image.Texture(Frame).Invoke(IconPathes.FrameDesat(mContent.CardFrameTexture));
		}

		/// <summary>
		/// Look for Saturated: restores the enabled text color, "_colored" icons, label shadow, the
		/// background group, icon saturation with sepia tinting off, and the plain frame.
		/// </summary>
		private void Saturated()
		{
			SetLabelColor(mUiContext.Config.TextEnabledColor.ToUnity());
			SetBackgroundColor(mUiContext.Config.TextDisabledColor.ToUnity());
			SetIconSuffixes("_colored");
			SetLabelEffect(UILabel.Effect.Shadow);
			BackgroundGroup.Visible = true;
			Image.SepiaTintingToBool(Icon).Invoke(false);
			Image.SaturationToBool(Icon).Invoke(true);
			Image.Texture(Frame).Invoke(IconPathes.Frame(mContent.CardFrameTexture));
		}


		/// <summary>
		/// Single entry point for the bound state lambdas. Any value outside the three enum
		/// members, such as an integer cast to ContentState, throws InvalidOperationException.
		/// </summary>
		private void SetState(ContentState state)
		{
			switch (state)
			{
				case ContentState.Locked:
					Desaturated();
					break;
				case ContentState.Saturated:
					Saturated();
					break;
				case ContentState.Sepia:
					SepiaTinted();
					break;
				default:
					throw new InvalidOperationException("Invalid ContentState");
			}
		}
	}
}
