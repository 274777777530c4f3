/*
 * Drives a detail panel for whichever content item is currently selected, in either loadout mode
 * or shop mode. The constructor wraps the prefab's widgets in logic elements, and SetData then
 * binds the panel to the selected-content observable. Each new non-null selection runs
 * OnSelectedContentChanged. That handler resets the widgets and dispatches to type-specific
 * bindings for shells, characters, ships and shell packages. It also seeds
 * mSelectedPurchasableContent, whose changes drive the price, buy and lock widgets in
 * OnPurchasableContentChanged. SetData has to run before Show, and a single RenderTextureStudio is
 * owned at a time and released on every reselection and in Dispose.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.LocalizationManagment;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.Metagameplay;
using RENSAREN.Client.Interfaces.UserInterface.LoadoutContentActivePanel;
using RENSAREN.Client.Interfaces.UserInterface.LoadoutContentInfoPanel;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.Client.Interfaces.Visualization.Agents;
using RENSAREN.Client.Metagameplay;
using RENSAREN.Client.UserInterface.Animations;
using RENSAREN.Client.UserInterface.LoadoutSkinsTabPanel;
using RENSAREN.Client.UserInterface.Utilities;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;
using UnityEngine;
using Dalvevio.Unity.ResourceLoading;
using RENSAREN.Client.UserInterface.Observables;

namespace RENSAREN.Client.UserInterface.LoadoutContentActivePanel
{
    /// <summary>
    /// Panel logic built from the prefab at the given path inside the supplied asset bundle,
    /// exposing each widget as a typed logic element.
    /// </summary>
    public class LoadoutContentActivePanelLogic : AParsedUserInterfaceBase, ILoadoutContentActivePanel
    {
        public ILogicPanel LoadoutContentActivePanel { get; private set; }

        public ILogicSimpleTexture Frame { get; private set; }

        public ILogicGameObject InLoadoutGroup { get; private set; }

        public ILogicTweener IntroTween { get; private set; }

        public ILogicTweener OutroTween { get; private set; }

        public ILogicGameObject ShellGroup { get; private set; }

        public ILogicLabel TotalShells { get; private set; }

        public ILogicLabel LoadoutText { get; private set; }

        public ILogicLabel Name { get; private set; }

        public ILogicGameObject PriceGroup { get; private set; }

        public ILogicGameObject HCGroup { get; private set; }

        public ILogicButton HCButton { get; private set; }

        public ILogicLabel HCPrice { get; private set; }

        public ILogicGameObject SCGroup { get; private set; }

        public ILogicButton SCButton { get; private set; }

        public ILogicSimpleTexture Icon { get; private set; }

        public ILogicLabel SCPrice { get; private set; }

        public ILogicSimpleTexture Background { get; private set; }

        public ILogicSimpleTexture Badge { get; private set; }

        public ILogicLabel BadgeText { get; private set; }

        public ILogicSprite Trial { get; private set; }

        public ILogicSimpleTexture RenderTexture { get; private set; }

        public ILogicSimpleTexture FactionIcon { get; private set; }

        public ILogicGameObject SkinsGroup { get; private set; }

        public ILogicTable SkinsTable { get; private set; }

        public ILogicGameObject AchievementLockGroup { get; private set; }

        public ILogicLabel LockLabel { get; private set; }

        /// <summary>
        /// Holds the top-level bindings registered in SetData and is released in Dispose.
        /// </summary>
        private readonly BindingRepository mBindings = new BindingRepository();

        /// <summary>
        /// Created in SetData, so it stays null until then, which is why Dispose checks it.
        /// </summary>
        private AnimationRepository mAnimations;

        /// <summary>
        /// Assigned only in SetData, so calling Show before SetData dereferences null and throws.
        /// </summary>
        private IObservableVariable<IContentViewModel> mSelectedContent;

        /// <summary>
        /// The item whose price, buy buttons and lock state are shown. It is seeded from the
        /// selected content's default purchasable item and is also handed to every skin entry.
        /// </summary>
        private IObservableVariable<IContentViewModel> mSelectedPurchasableContent = new ObservableContentViewModel();

        /// <summary>
        /// Starts as true so that content without skins never blocks the LoadoutText condition.
        /// </summary>
        private IObservableVariable<bool> mIsCurrentSkinOwned = new ObservableBool(true);

        /// <summary>
        /// At most one studio is alive, because CreateRenderTextureStudio disposes the previous one
        /// before creating another.
        /// </summary>
        private IRenderTextureStudio mRenderTextureStudio;

        /// <summary>
        /// Loadout mode marks content as seen, allows InLoadoutGroup and LoadoutText, and hides the
        /// shop badge.
        /// </summary>
        private bool mIsLoadout;

        private ILoadoutContentInfoPanel mLoadoutContentInfoPanel;

        /// <summary>
        /// Collected during OnSelectedContentChanged and bound only at its end, so a shell package
        /// can replace it with its pose texture first.
        /// </summary>
        private string mBackgroundTexture;

        private IBalanceViewModels mBalanceViewModels;

        private Interfaces.UserInterface.IUIContext mUiContext;


        /// <summary>
        /// Only the widget wrappers are created here. All data and bindings arrive later through
        /// SetData.
        /// </summary>
        public LoadoutContentActivePanelLogic(AssetBundle source) : base("UserInterface/MetaUI/Panels/LoadoutContentActivePanel", source)
        {
            CreateLogicInstances();
        }


        /// <summary>
        /// Every widget is registered in LogicElementList and made a direct child of the root
        /// panel, even where its path nests under another group. The root panel itself is not
        /// listed and is assigned to Panel instead.
        /// </summary>
        private void CreateLogicInstances()
        {
            LogicElementList = new List<ILogicElement>();

            LoadoutContentActivePanel = new LogicPanel(null, "/LoadoutContentActivePanel/LoadoutContentActivePanel");
            Panel = LoadoutContentActivePanel;

            Frame = new LogicSimpleTexture(LoadoutContentActivePanel, "/LoadoutContentActivePanel/FrameGroup/Frame");
            LogicElementList.Add(Frame);
            LoadoutContentActivePanel.Children.Add(Frame);

            InLoadoutGroup = new LogicGameObject(LoadoutContentActivePanel, "/LoadoutContentActivePanel/InLoadoutGroup");
            LogicElementList.Add(InLoadoutGroup);
            LoadoutContentActivePanel.Children.Add(InLoadoutGroup);

            IntroTween = new LogicTweener(LoadoutContentActivePanel, "/LoadoutContentActivePanel/IntroTween");
            LogicElementList.Add(IntroTween);
            LoadoutContentActivePanel.Children.Add(IntroTween);

            OutroTween = new LogicTweener(LoadoutContentActivePanel, "/LoadoutContentActivePanel/OutroTween");
            LogicElementList.Add(OutroTween);
            LoadoutContentActivePanel.Children.Add(OutroTween);

            ShellGroup = new LogicGameObject(LoadoutContentActivePanel, "/LoadoutContentActivePanel/ShellGroup");
            LogicElementList.Add(ShellGroup);
            LoadoutContentActivePanel.Children.Add(ShellGroup);

            TotalShells = new LogicLabel(LoadoutContentActivePanel, "/LoadoutContentActivePanel/ShellGroup/TotalShells");
            LogicElementList.Add(TotalShells);
            LoadoutContentActivePanel.Children.Add(TotalShells);

            LoadoutText = new LogicLabel(LoadoutContentActivePanel, "/LoadoutContentActivePanel/LoadoutText");
            LogicElementList.Add(LoadoutText);
            LoadoutContentActivePanel.Children.Add(LoadoutText);

            Name = new LogicLabel(LoadoutContentActivePanel, "/LoadoutContentActivePanel/NameGroup/Name");
            LogicElementList.Add(Name);
            LoadoutContentActivePanel.Children.Add(Name);

            PriceGroup = new LogicGameObject(LoadoutContentActivePanel, "/LoadoutContentActivePanel/PriceGroup");
            LogicElementList.Add(PriceGroup);
            LoadoutContentActivePanel.Children.Add(PriceGroup);

            HCGroup = new LogicGameObject(LoadoutContentActivePanel, "/LoadoutContentActivePanel/PriceGroup/HCGroup");
            LogicElementList.Add(HCGroup);
            LoadoutContentActivePanel.Children.Add(HCGroup);

            HCButton = new LogicButton(LoadoutContentActivePanel, "/LoadoutContentActivePanel/PriceGroup/HCGroup/Border/HCButton");
            LogicElementList.Add(HCButton);
            LoadoutContentActivePanel.Children.Add(HCButton);

            HCPrice = new LogicLabel(LoadoutContentActivePanel, "/LoadoutContentActivePanel/PriceGroup/HCGroup/Border/HCButton/HCPrice");
            LogicElementList.Add(HCPrice);
            LoadoutContentActivePanel.Children.Add(HCPrice);

            SCGroup = new LogicGameObject(LoadoutContentActivePanel, "/LoadoutContentActivePanel/PriceGroup/SCGroup");
            LogicElementList.Add(SCGroup);
            LoadoutContentActivePanel.Children.Add(SCGroup);

            SCButton = new LogicButton(LoadoutContentActivePanel, "/LoadoutContentActivePanel/PriceGroup/SCGroup/Border/SCButton");
            LogicElementList.Add(SCButton);
            LoadoutContentActivePanel.Children.Add(SCButton);

            Icon = new LogicSimpleTexture(LoadoutContentActivePanel, "/LoadoutContentActivePanel/PriceGroup/SCGroup/Border/SCButton/Icon");
            LogicElementList.Add(Icon);
            LoadoutContentActivePanel.Children.Add(Icon);

            SCPrice = new LogicLabel(LoadoutContentActivePanel, "/LoadoutContentActivePanel/PriceGroup/SCGroup/Border/SCButton/SCPrice");
            LogicElementList.Add(SCPrice);
            LoadoutContentActivePanel.Children.Add(SCPrice);

            Background = new LogicSimpleTexture(LoadoutContentActivePanel, "/LoadoutContentActivePanel/ContentGroup/Background");
            LogicElementList.Add(Background);
            LoadoutContentActivePanel.Children.Add(Background);

            Badge = new LogicSimpleTexture(LoadoutContentActivePanel, "/LoadoutContentActivePanel/ContentGroup/Badge");
            LogicElementList.Add(Badge);
            LoadoutContentActivePanel.Children.Add(Badge);

            BadgeText = new LogicLabel(LoadoutContentActivePanel, "/LoadoutContentActivePanel/ContentGroup/Badge/BadgeText");
            LogicElementList.Add(BadgeText);
            LoadoutContentActivePanel.Children.Add(BadgeText);

            Trial = new LogicSprite(LoadoutContentActivePanel, "/LoadoutContentActivePanel/ContentGroup/Trial");
            LogicElementList.Add(Trial);
            LoadoutContentActivePanel.Children.Add(Trial);

            RenderTexture = new LogicSimpleTexture(LoadoutContentActivePanel, "/LoadoutContentActivePanel/ContentGroup/RenderTexture");
            LogicElementList.Add(RenderTexture);
            LoadoutContentActivePanel.Children.Add(RenderTexture);

            FactionIcon = new LogicSimpleTexture(LoadoutContentActivePanel, "/LoadoutContentActivePanel/ContentGroup/FactionIcon");
            LogicElementList.Add(FactionIcon);
            LoadoutContentActivePanel.Children.Add(FactionIcon);

            SkinsGroup = new LogicGameObject(LoadoutContentActivePanel, "/LoadoutContentActivePanel/SkinsGroup");
            LogicElementList.Add(SkinsGroup);
            LoadoutContentActivePanel.Children.Add(SkinsGroup);

            SkinsTable = new LogicTable(LoadoutContentActivePanel, "/LoadoutContentActivePanel/SkinsGroup/SkinsTable");
            LogicElementList.Add(SkinsTable);
            LoadoutContentActivePanel.Children.Add(SkinsTable);

            AchievementLockGroup = new LogicGameObject(LoadoutContentActivePanel, "/LoadoutContentActivePanel/AchievementLockGroup");
            LogicElementList.Add(AchievementLockGroup);
            LoadoutContentActivePanel.Children.Add(AchievementLockGroup);

            LockLabel = new LogicLabel(LoadoutContentActivePanel, "/LoadoutContentActivePanel/AchievementLockGroup/LockLabel");
            LogicElementList.Add(LockLabel);
            LoadoutContentActivePanel.Children.Add(LockLabel);
        }


        /// <summary>
        /// Releases the owned studio, then the animations if SetData created them, then the
        /// bindings, and finally the base panel.
        /// </summary>
        public override void Dispose()
        {
            DisposeTextureRenderStudio();
            if (mAnimations != null)
                mAnimations.Dispose();
            mBindings.Dispose();
            base.Dispose();
        }


        /// <summary>
        /// The base class calls this hook, and it is left empty because all setup happens in
        /// CreateLogicInstances and SetData.
        /// </summary>
        protected override void InitializeLogicClass()
        {
            //NOP
        }


        /// <summary>
        /// Returns the per-item widgets to hidden or disabled, so state left over from the previous
        /// selection does not carry over. The specialized bindings re-enable the widgets that apply
        /// to the new item.
        /// </summary>
        private void CommonInitialize()
        {
            ShellGroup.IsEnabled = false;
            AchievementLockGroup.IsEnabled = false;
            SCGroup.IsEnabled = false;
            HCGroup.IsEnabled = false;
            Trial.IsEnabled = false;
            SkinsGroup.IsEnabled = false;
            LoadoutText.Visible = false;
            FactionIcon.Visible = false;
        }


        /// <summary>
        /// Stores the collaborators and registers every binding before calling Initialize. The
        /// animation repository needs uiContext's update dispatcher, so uiContext must not be null.
        /// </summary>
        public void SetData(IObservableVariable<IContentViewModel> selectedContent,
                            ILoadoutContentInfoPanel loadoutContentInfoPanel,
                            bool isLoadout,
                            ILoadoutManagmentService loadoutManagementService,
                            IBalanceViewModels balanceViewModels,
                            Interfaces.UserInterface.IUIContext uiContext)
        {
            mUiContext = uiContext;
            mBalanceViewModels = balanceViewModels;
            mIsLoadout = isLoadout;
            mLoadoutContentInfoPanel = loadoutContentInfoPanel;
            mSelectedContent = selectedContent;
            mAnimations = new AnimationRepository(uiContext.UpdateDispatcher);

            // The whole panel is visible exactly while a content item is selected.
            mBindings.Bind(selectedContent, this.Visible(), Is<IContentViewModel>.NotNull);
            // Deselecting moves the balance display to the back, undoing the MoveToFront that
            // OnPurchasableContentChanged may have triggered.
            mBindings.ConditionalBind(selectedContent, (v) => balanceViewModels.MoveToBack(), Is<IContentViewModel>.NullPredicate);
            mBindings.BindHierarchicalNotNull(selectedContent, OnSelectedContentChanged);
            // Clearing the purchasable item on deselection keeps the price bindings from staying
            // on an item that is no longer shown.
            mBindings.ConditionalBind(selectedContent, (_) => mSelectedPurchasableContent.Value = null, Is<IContentViewModel>.NullPredicate);
            // Plays the intro tween with the show sound and the outro tween with the hide sound
            // when the panel is shown and hidden.
            mAnimations.BindBasicShowHideAnimation("Sound/UI/Show_Dialogue_0001", "Sound/UI/Hide_Dialogue_0000", IntroTween, 0, OutroTween, 0.25f, this);
            // The handler receives its own BindingRepository, keeping price and buy bindings apart
            // from mBindings.
            mBindings.BindHierarchicalNotNull(mSelectedPurchasableContent, OnPurchasableContentChanged);

            // Initialization follows registration, so the initial values flow through bindings
            // that are all already in place.
            mBindings.Initialize();
            mAnimations.Initialize();
        }


        /// <summary>
        /// Each skin becomes a new tab logic created without an asset bundle. The table is
        /// repositioned after each add, and the tab shares mSelectedPurchasableContent so that it
        /// can take part in choosing which item is priced.
        /// </summary>
        private void AddSkinEntry(ISkinContentViewModel skin, ISkinnableContentViewModel character)
        {
            LoadoutSkinsTabPanelLogic skinsTabPanelLogic = new LoadoutSkinsTabPanelLogic(null);
            SkinsTable.Add(skinsTabPanelLogic);
            SkinsTable.Reposition();

            skinsTabPanelLogic.SetData(skin, character, mSelectedPurchasableContent);
        }


        /// <summary>
        /// Rebuilds the panel for a newly selected non-null item. It resets the widgets, binds the
        /// data common to all content, seeds the purchasable item, runs the type-specific bindings
        /// and finally binds the background texture.
        /// </summary>
        private void OnSelectedContentChanged(IContentViewModel content, BindingRepository bindings)
        {
            // Only loadout mode marks the item as seen, so browsing in shop mode leaves the seen
            // state untouched.
            if (mIsLoadout)
                content.MarkAsSeen();

            // Skin entries from the previous item are removed before the character or ship
            // bindings add the new ones.
            SkinsTable.ClearAllContent();
            CommonInitialize();

            // Hides the render texture and drops the previous item's 3D studio, so content without
            // skins shows no stale model.
            DisposeTextureRenderStudio();

            bindings.Bind(content.IsTrial, Element.Visible(Trial));
            bindings.BindOnce(content.CardFrameTexture, Image.Texture(Frame), IconPathes.FrameBig);
            // The badge appears only in shop mode and only when the shop data carries a non-empty
            // badge text. For example, an item in loadout mode never shows its badge.
            Badge.Visible = !mIsLoadout && !string.IsNullOrEmpty(content.ShopData.Badge);

            ISkinnableContentViewModel skinnableContent = content as ISkinnableContentViewModel;
            // A skinnable item that has a current skin takes its name and ownership from that
            // skin. Any other item shows its own translated, upper-cased name and counts as owned.
            if (skinnableContent != null && skinnableContent.CurrentSkin.Value != null)
            {
                bindings.BindHierarchical(skinnableContent.CurrentSkin, OnCurrentSkinChanged);
            }
            else
            {
                bindings.BindOnce(LocalizationManager.Instance.TranslateText(content.Name).ToUpper(), Element.Text(Name));
                mIsCurrentSkinOwned.Value = true;
            }
            // LoadoutText needs all four conditions. For example, available=true, allUsed=false,
            // loadout mode and an owned skin show it, while any single false hides it.
            bindings.MultiBind(content.IsAvailableForLoadout, content.AllInLoadout, mIsCurrentSkinOwned, Element.Visible(LoadoutText), (available, allUsed, currentSkinOwned) => available && !allUsed && mIsLoadout && currentSkinOwned);

            // Setting this value triggers OnPurchasableContentChanged for the new item's default
            // purchase.
            mSelectedPurchasableContent.Value = content.DefaultPurchaseableContent;

            mBackgroundTexture = content.BackgroundTexture;


            // Runs before the background binding, because ApplyShellPackageBindings may overwrite
            // mBackgroundTexture.
            DoSpecializedBindings(content, bindings);
            bindings.BindOnce(mBackgroundTexture, Background.Texture());
        }


        /// <summary>
        /// Forwards the skin's ownership into mIsCurrentSkinOwned, which feeds the LoadoutText
        /// condition, and shows the skin's translated, upper-cased name. A null skin resets
        /// ownership to true.
        /// </summary>
        private void OnCurrentSkinChanged(ISkinContentViewModel skin, BindingRepository bindings)
        {
            if (skin != null)
            {
                bindings.Bind(skin.IsOwned, Observable.SetValue(mIsCurrentSkinOwned));
                // A null skin name is turned into an empty string before it is translated and
                // upper-cased.
                string name = !string.IsNullOrEmpty(skin.Name) ? skin.Name : ""; 
                bindings.BindOnce(LocalizationManager.Instance.TranslateText(name).ToUpper(), Element.Text(Name));
            }
            else
                mIsCurrentSkinOwned.Value = true;
        }


        /// <summary>
        /// Binds lock info, currency display, buy buttons and balance placement for the item
        /// currently chosen for purchase.
        /// </summary>
        private void OnPurchasableContentChanged(IContentViewModel content, BindingRepository bindings)
        {
            bindings.BindAchievementLockInfoNoPrefix(content, LockLabel, AchievementLockGroup);
            bindings.BindCurrencyGroup(content, PriceGroup, SCGroup, HCGroup, SCPrice, HCPrice, false, Icon, Badge, BadgeText, false);

            // Whether the hard-currency shop is offered comes from the payment model config. The
            // completion callback is empty, so nothing extra happens after a purchase.
            bindings.BuyBinding(content, SCButton, HCButton, mUiContext.PaymentModelConfig.ShowHcShop, content.BuyWithSoftCurrency, content.BuyWithHardCurrency, () =>
            {
            });

            // The balance moves to the front only while the item is unlocked but not owned. For
            // example, unlocked=true and owned=false gives MoveToFront, and once ownership turns
            // true it goes back.
            bindings.MultiBind(content.IsUnlocked, content.IsOwnedLateUpdate, Alternate.Function(mBalanceViewModels.MoveToFront, mBalanceViewModels.MoveToBack), (unlocked, owned) => unlocked && !owned);
        }


        /// <summary>
        /// Can be called repeatedly. It always hides the render texture, and disposes and clears
        /// the studio only if one exists.
        /// </summary>
        private void DisposeTextureRenderStudio()
        {
            RenderTexture.Visible = false;

            if (mRenderTextureStudio != null)
            {
                mRenderTextureStudio.Dispose();
                mRenderTextureStudio = null;
            }
        }


        /// <summary>
        /// Each cast yields null for interfaces the content does not implement, and each Apply
        /// method returns early on null. As a result, only the bindings for the matching content
        /// kinds do any work.
        /// </summary>
        private void DoSpecializedBindings(IContentViewModel content, BindingRepository bindings)
        {
            DisposeTextureRenderStudio();
            ApplyShellBindings(bindings, content as IShellContentViewModel);
            ApplyCharacterBindings(bindings, content as ICharacterContentViewModel);
            ApplyShipBindings(bindings, content as IShipContentViewModel);
            ApplyShellPackageBindings(bindings, content as IShellPackageContentViewModel);
        }



        private void ApplyShellBindings(BindingRepository bindings, IShellContentViewModel shell)
        {
            // Content that is not a shell skips the shell bindings.
            if (shell == null)
                return;

            mLoadoutContentInfoPanel.SetData(shell);

            // InLoadoutGroup is enabled only while the shell is used in the loadout and the panel
            // is in loadout mode.
            bindings.Bind(shell.UsedInLoadout, Element.Enabled(InLoadoutGroup), (l) => l && mIsLoadout);
        }


        /// <summary>
        /// Shows the faction icon, enables the skins group, fills the info panel and adds one table
        /// entry per skin. InLoadoutGroup is enabled only when the selected skin equals the loadout
        /// skin, the character is used in the loadout and the panel is in loadout mode.
        /// </summary>
        private void ApplyCharacterBindings(BindingRepository bindings, ICharacterContentViewModel character)
        {
            if (character == null)
                return;

            BindFactionIcon(bindings, character.Faction.Icon);

            bindings.BindOnce(true, Element.Enabled(SkinsGroup));
            mLoadoutContentInfoPanel.SetData(character);

            // Every skin gets an entry, and the table is repositioned once more after all entries
            // are added.
            character.Skins.Apply((skin) => AddSkinEntry(skin, character));
            SkinsTable.Reposition();

            //Observable des currentskin, loadoutskin, usedinloadout
            bindings.MultiBind(character.LoadoutSkin, character.CurrentSkin, character.UsedInLoadout, Element.Enabled(InLoadoutGroup), (loadoutSkin, selectedSkin, usedInLoadout) => selectedSkin == loadoutSkin && usedInLoadout != false && mIsLoadout);

            // The 3D preview follows the current skin. Each change builds a new studio for that
            // skin, and a null skin removes it.
            bindings.Bind(character.CurrentSkin, (skinContentViewModel) => { if (skinContentViewModel != null) CreateRenderTextureStudio(skinContentViewModel.SkinPresentationData); else DisposeTextureRenderStudio(); });
        }


        /// <summary>
        /// Re-shows the faction icon that CommonInitialize hid, then binds the given icon texture
        /// to it.
        /// </summary>
        private void BindFactionIcon(BindingRepository bindings, string icon)
        {
            FactionIcon.Visible = true;

            bindings.BindOnce(icon, Image.Texture(FactionIcon), IconPathes.Button);
        }


        /// <summary>
        /// Mirrors ApplyCharacterBindings for ships, using the same skin table, InLoadoutGroup
        /// condition and skin-driven 3D preview.
        /// </summary>
        private void ApplyShipBindings(BindingRepository bindings, IShipContentViewModel ship)
        {
            if (ship == null)
                return;

            BindFactionIcon(bindings, ship.Faction.Icon);

            bindings.BindOnce(true, Element.Enabled(SkinsGroup));
            mLoadoutContentInfoPanel.SetData(ship);

            ship.Skins.Apply((skin) => AddSkinEntry(skin, ship));
            SkinsTable.Reposition();

            //Observable des currentskin, loadoutskin, usedinloadout
            bindings.MultiBind(ship.LoadoutSkin, ship.CurrentSkin, ship.UsedInLoadout, Element.Enabled(InLoadoutGroup), (loadoutSkin, selectedSkin, usedInLoadout) => selectedSkin == loadoutSkin && usedInLoadout != false && mIsLoadout);
            // Switching ship skins replaces the render-texture studio, and a null skin removes it.
            bindings.Bind(ship.CurrentSkin, (skinContentViewModel) => { if (skinContentViewModel != null) CreateRenderTextureStudio(skinContentViewModel.SkinPresentationData); else DisposeTextureRenderStudio(); });
        }


        /// <summary>
        /// Disposes any existing studio first, so only one stays alive. It then passes a delegate
        /// that instantiates the skin's agent model, together with the skin's studio prefab path,
        /// and shows the render texture.
        /// </summary>
        private void CreateRenderTextureStudio(ISkinData skinPresentationData)
        {
            DisposeTextureRenderStudio();

            mRenderTextureStudio = new RenderTextureStudio(UnityResources.Instance, () => new AgentPrefabInstantiator(UnityResources.Instance).InstantiateAgent(skinPresentationData), skinPresentationData.RenderTextureStudioPrefabPath);
            RenderTexture.Visible = true;
        }


        /// <summary>
        /// Fills the info panel with the package. It also replaces the background with a pose
        /// texture derived from the package icon, which OnSelectedContentChanged then binds.
        /// </summary>
        private void ApplyShellPackageBindings(BindingRepository bindings, IShellPackageContentViewModel package)
        {
            if (package == null)
                return;

            mLoadoutContentInfoPanel.SetData(package);
            mBackgroundTexture = IconPathes.Pose(package.Icon);
        }


        /// <summary>
        /// Showing is suppressed while nothing is selected, so the panel never opens empty.
        /// </summary>
        public override void Show()
        {
            if (mSelectedContent.Value != null)
                base.Show();
        }
    }
}
