/*
 * Connects a rotation-leave dialog loaded from an asset bundle to its view models. The constructor
 * maps each widget in the panel's hierarchy to a logic element by path. SetData then stores the
 * callbacks and context, binds texts and the faction icon, adds price and buy bindings that depend
 * on the current content, and registers the dismiss click, an input-history entry and the show and
 * hide animation chains. Only after all of that are the bindings and animations initialized.
 * Dispose releases the animations, the bindings and the history entry that SetData created.
 */
using RENSAREN.Client.Interfaces.UserInterface.RotationLeavePanel;
using RENSAREN.Client.UserInterface.Animations;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
using Dalvevio.Unity;
using System;
using RENSAREN.Client.UserInterface.Utilities;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using RENSAREN.Client.Interfaces.UserInterface;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using System.Collections.Generic;
using Dalvevio.Unity.Audio;
using Dalvevio.Unity.AudioController;
using Dalvevio.Unity.LocalizationManagment;


namespace RENSAREN.Client.UserInterface.RotationLeavePanel
{
  /// <summary>
  /// Exposes each widget as a typed logic property. All of them are created in the constructor, so
  /// they are non-null before SetData binds to them.
  /// </summary>
  public class RotationLeavePanelLogic : AParsedUserInterfaceBase, IRotationLeavePanel
  {
    /// <summary>
    /// This hierarchy path is handed to the base class together with the bundle passed to the
    /// constructor.
    /// </summary>
    private const string AssetBundlePath = "UserInterface/MetaUI/Panels/RotationLeavePanel";

    /// <summary>
    /// Created in SetData from the UI context's update dispatcher, so it stays null until SetData
    /// runs. Dispose checks for that.
    /// </summary>
    private AnimationRepository mAnimations;
    /// <summary>
    /// Used by the animation chains to move the balance display to the front after the intro and
    /// back at the start of the outro.
    /// </summary>
    private IBalanceViewModels mBalanceViewModels;
    /// <summary>
    /// Kept so the IsOwned binding can close the dialog once the content becomes owned.
    /// </summary>
    private Action mOnCloseCallback;
    /// <summary>
    /// Read later inside the content binding to get the payment model config.
    /// </summary>
    private IUIContext mUiContext;
    /// <summary>
    /// Stored only so Dispose can release the history entry.
    /// </summary>
    private IUserHistoryEntry mHistoryEntry;
    
    public ILogicPanel RotationLeavePanel { get; private set; }
    public ILogicGameObject PriceGroup { get; private set; }
    public ILogicGameObject HCGroup { get; private set; }
    public ILogicButton HCButton { get; private set; }
    public ILogicLabel HCPrice { get; private set; }
    public ILogicGameObject SCGroup { get; private set; }
    public ILogicButton SCButton { get; private set; }
    public ILogicSimpleTexture Icon { get; private set; }
    public ILogicLabel SCPrice { get; private set; }
    public ILogicSimpleTexture BadgeIcon { get; private set; }
    public ILogicLabel BadgeLabel { get; private set; }
    public ILogicGameObject DismissGroup { get; private set; }
    public ILogicButton DismissButton { get; private set; }
    public ILogicTweener IntroDecisionTween { get; private set; }
    public ILogicSimpleTexture Background { get; private set; }
    public ILogicSimpleTexture RenderTexture { get; private set; }
    public ILogicSimpleTexture FactionIcon { get; private set; }
    public ILogicSimpleTexture Frame { get; private set; }
    public ILogicLabel Name { get; private set; }
    public ILogicLabel DismissalDescription { get; private set; }
    public ILogicTweener IntroBubbleTween { get; private set; }
    public ILogicTweener IntroBadgeTween { get; private set; }
    public ILogicTweener IntroPanelTween { get; private set; }
    public ILogicTweener OutroPanelTween { get; private set; }
    public ILogicLabel Title { get; private set; }

    /// <summary>
    /// Readonly and created with the instance, so Dispose can call it without a null check even if
    /// SetData never ran.
    /// </summary>
    private readonly BindingRepository mBindings = new BindingRepository();

    public RotationLeavePanelLogic(UnityEngine.AssetBundle source) 
      : base (AssetBundlePath, source)
    {
      // Builds the logic elements before any binding can refer to them.
      CreateLogicInstances();
    }

    
    private void CreateLogicInstances()
    {
      // Each element below is both listed here and added to the panel's children. The root panel
      // is only assigned to Panel and is not listed.
      LogicElementList = new List<ILogicElement>();

      // The root has no parent, while every other element uses it as parent. Each path must match
      // the bundle's hierarchy exactly.
      RotationLeavePanel = new LogicPanel(null, "/RotationLeavePanel/RotationLeavePanel");
      // Gives the base class its panel reference.
      Panel = RotationLeavePanel;
     
      PriceGroup = new LogicGameObject(RotationLeavePanel, "/RotationLeavePanel/DecisionGroup/PriceGroup");
      LogicElementList.Add(PriceGroup);
      RotationLeavePanel.Children.Add(PriceGroup);
      
      // Elements are attached flat to the root panel even when their paths are nested, as HCGroup
      // sits under PriceGroup in the hierarchy.
      HCGroup = new LogicGameObject(RotationLeavePanel, "/RotationLeavePanel/DecisionGroup/PriceGroup/HCGroup");
      LogicElementList.Add(HCGroup);
      RotationLeavePanel.Children.Add(HCGroup);
      
      HCButton = new LogicButton(RotationLeavePanel, "/RotationLeavePanel/DecisionGroup/PriceGroup/HCGroup/Border/HCButton");
      LogicElementList.Add(HCButton);
      RotationLeavePanel.Children.Add(HCButton);
      
      HCPrice = new LogicLabel(RotationLeavePanel, "/RotationLeavePanel/DecisionGroup/PriceGroup/HCGroup/Border/HCButton/HCPrice");
      LogicElementList.Add(HCPrice);
      RotationLeavePanel.Children.Add(HCPrice);
      
      SCGroup = new LogicGameObject(RotationLeavePanel, "/RotationLeavePanel/DecisionGroup/PriceGroup/SCGroup");
      LogicElementList.Add(SCGroup);
      RotationLeavePanel.Children.Add(SCGroup);
      
      SCButton = new LogicButton(RotationLeavePanel, "/RotationLeavePanel/DecisionGroup/PriceGroup/SCGroup/Border/SCButton");
      LogicElementList.Add(SCButton);
      RotationLeavePanel.Children.Add(SCButton);
      
      Icon = new LogicSimpleTexture(RotationLeavePanel, "/RotationLeavePanel/DecisionGroup/PriceGroup/SCGroup/Border/SCButton/Icon");
      LogicElementList.Add(Icon);
      RotationLeavePanel.Children.Add(Icon);
      
      SCPrice = new LogicLabel(RotationLeavePanel, "/RotationLeavePanel/DecisionGroup/PriceGroup/SCGroup/Border/SCButton/SCPrice");
      LogicElementList.Add(SCPrice);
      RotationLeavePanel.Children.Add(SCPrice);
      
      BadgeIcon = new LogicSimpleTexture(RotationLeavePanel, "/RotationLeavePanel/DecisionGroup/BadgeIcon");
      LogicElementList.Add(BadgeIcon);
      RotationLeavePanel.Children.Add(BadgeIcon);
      
      BadgeLabel = new LogicLabel(RotationLeavePanel, "/RotationLeavePanel/DecisionGroup/BadgeIcon/BadgeLabel");
      LogicElementList.Add(BadgeLabel);
      RotationLeavePanel.Children.Add(BadgeLabel);
      
      DismissGroup = new LogicGameObject(RotationLeavePanel, "/RotationLeavePanel/DecisionGroup/DismissGroup");
      LogicElementList.Add(DismissGroup);
      RotationLeavePanel.Children.Add(DismissGroup);
      
      DismissButton = new LogicButton(RotationLeavePanel, "/RotationLeavePanel/DecisionGroup/DismissGroup/Border/DismissButton");
      LogicElementList.Add(DismissButton);
      RotationLeavePanel.Children.Add(DismissButton);

      // The four intro tweens and the outro tween are only started from the chains in
      // SetupAnimations.
      IntroDecisionTween = new LogicTweener(RotationLeavePanel, "/RotationLeavePanel/IntroDecisionTween");
      LogicElementList.Add(IntroDecisionTween);
      RotationLeavePanel.Children.Add(IntroDecisionTween);
      
      Background = new LogicSimpleTexture(RotationLeavePanel, "/RotationLeavePanel/ContentGroup/Background");
      LogicElementList.Add(Background);
      RotationLeavePanel.Children.Add(Background);
      
      RenderTexture = new LogicSimpleTexture(RotationLeavePanel, "/RotationLeavePanel/ContentGroup/RenderTexture");
      LogicElementList.Add(RenderTexture);
      RotationLeavePanel.Children.Add(RenderTexture);
      
      FactionIcon = new LogicSimpleTexture(RotationLeavePanel, "/RotationLeavePanel/ContentGroup/FactionIcon");
      LogicElementList.Add(FactionIcon);
      RotationLeavePanel.Children.Add(FactionIcon);
      
      Frame = new LogicSimpleTexture(RotationLeavePanel, "/RotationLeavePanel/ContentGroup/FrameGroup/Frame");
      LogicElementList.Add(Frame);
      RotationLeavePanel.Children.Add(Frame);
      
      Name = new LogicLabel(RotationLeavePanel, "/RotationLeavePanel/ContentGroup/NameGroup/Name");
      LogicElementList.Add(Name);
      RotationLeavePanel.Children.Add(Name);
      
      DismissalDescription = new LogicLabel(RotationLeavePanel, "/RotationLeavePanel/BubbleGroup/DismissalDescription");
      LogicElementList.Add(DismissalDescription);
      RotationLeavePanel.Children.Add(DismissalDescription);
      
      IntroBubbleTween = new LogicTweener(RotationLeavePanel, "/RotationLeavePanel/IntroBubbleTween");
      LogicElementList.Add(IntroBubbleTween);
      RotationLeavePanel.Children.Add(IntroBubbleTween);
      
      IntroBadgeTween = new LogicTweener(RotationLeavePanel, "/RotationLeavePanel/IntroBadgeTween");
      LogicElementList.Add(IntroBadgeTween);
      RotationLeavePanel.Children.Add(IntroBadgeTween);
      
      IntroPanelTween = new LogicTweener(RotationLeavePanel, "/RotationLeavePanel/IntroPanelTween");
      LogicElementList.Add(IntroPanelTween);
      RotationLeavePanel.Children.Add(IntroPanelTween);
      
      OutroPanelTween = new LogicTweener(RotationLeavePanel, "/RotationLeavePanel/OutroPanelTween");
      LogicElementList.Add(OutroPanelTween);
      RotationLeavePanel.Children.Add(OutroPanelTween);
      
      Title = new LogicLabel(RotationLeavePanel, "/RotationLeavePanel/TitleGroup/Title");
      LogicElementList.Add(Title);
      RotationLeavePanel.Children.Add(Title);
    }

    /// <summary>
    /// Nothing to do here, since the constructor already builds all logic elements.
    /// </summary>
    protected override void InitializeLogicClass()
    {}

    /// <summary>
    /// Call once, before the panel is shown: SetupAnimations reads the balance view models stored
    /// here, and the IsOwned binding calls the close callback stored here. Dismissing, going back
    /// and buying the content all close the dialog.
    /// </summary>
    public void SetData(IRotationLeaveItemViewModel viewModel, IObservableValue<IContentViewModel> content, Action onCloseCallback, IBalanceViewModels balanceViewModels, IUIContext uiContext)
    {
      mOnCloseCallback = onCloseCallback;
      mBalanceViewModels = balanceViewModels;
      mUiContext = uiContext;
      // Animation timing is driven by the UI context's update dispatcher.
      mAnimations = new AnimationRepository(uiContext.UpdateDispatcher);

      // The title, description and name are translated once and bound with BindOnce, so they do
      // not follow later changes to the view model.
      mBindings.BindOnce(LocalizationManager.Instance.TranslateText(viewModel.DismissalTitle), Element.Text(Title));
      mBindings.BindOnce(LocalizationManager.Instance.TranslateText(viewModel.DismissalDescription), Element.Text(DismissalDescription));
      mBindings.BindOnce(LocalizationManager.Instance.TranslateText(viewModel.ContentViewModel.Name), Element.Text(Name));
      // Only one of the two applies; the other gets null and binds nothing.
      ApplyShipBindings(viewModel.ContentViewModel as IShipContentViewModel);
      ApplyCharacterBindings(viewModel.ContentViewModel as ICharacterContentViewModel);
      // The callback receives a nested binding repository, so the price, buy and ownership
      // bindings are tied to the content value the callback is given rather than the outer
      // repository.
      mBindings.BindHierarchicalNotNull(content, OnPurchasableContentChanged);
      // Clicking dismiss calls the same close callback as the history entry and the ownership
      // binding.
      mBindings.Click(DismissButton, onCloseCallback);
      // The condition passed is a constant true.
      mHistoryEntry = uiContext.UserInputHistory.CreateEntry(onCloseCallback, () => true, "RotationLeave.Close");

      // The animation chains must be registered before mAnimations.Initialize runs two lines
      // below.
      SetupAnimations();
      // Runs after every binding above is registered, including the content binding that reads
      // mUiContext and mOnCloseCallback, both assigned at the top of this method.
      mBindings.Initialize();
      mAnimations.Initialize();
    }

    private void ApplyShipBindings(IShipContentViewModel shipContentViewModel)
    {
      if (shipContentViewModel == null)
        return;

      // Ship and character content both feed the same faction icon binding. Content that is
      // neither leaves the icon unbound.
      BindFactionIcon(shipContentViewModel.Faction.Icon);
    }

    private void ApplyCharacterBindings(ICharacterContentViewModel characterContentViewModel)
    {
      if (characterContentViewModel == null)
        return;

      BindFactionIcon(characterContentViewModel.Faction.Icon);
    }

    private void BindFactionIcon(string factionIcon)
    {
      // The icon path is bound once, with IconPathes.Button passed as an extra argument.
      mBindings.BindOnce(factionIcon, Image.Texture(FactionIcon), IconPathes.Button);
    }

    private void OnPurchasableContentChanged(IContentViewModel content, BindingRepository bindings)
    {
      // Shows the soft-currency and hard-currency price groups, the price labels, the currency
      // icon and the badge for this content.
      bindings.BindCurrencyGroup(content, PriceGroup, SCGroup, HCGroup, SCPrice, HCPrice, false, Icon, BadgeIcon, BadgeLabel, true);

      // Soft currency buys through BuyWithSoftCurrency and hard currency through the
      // dismissal-discount purchase. Whether the hard-currency shop is offered comes from the
      // payment model config, and the final action is an empty lambda, so nothing extra happens
      // after a purchase.
      bindings.BuyBinding(content, SCButton, HCButton, mUiContext.PaymentModelConfig.ShowHcShop, content.BuyWithSoftCurrency, content.BuyWithHardCurrencyDismissalDiscount, () => { });

      // With the identity condition o => o, the close callback runs when IsOwned is true. A
      // completed purchase therefore closes the dialog without any code in the buy action above.
      bindings.ConditionalBind(content.IsOwned, o => mOnCloseCallback(), o => o);
    }

    /// <summary>
    /// The steps in each chain run in order. On show, the pauses alone add 0.35 + 3 × 0.15 = 0.8
    /// seconds before the tween durations. Each sound plays just before the tween that follows it.
    /// </summary>
    private void SetupAnimations()
    {
      // The balance view models move to the front only after the last intro tween, and then
      // ShowFinished reports the end of the show.
      mAnimations.OnShow(this)
                 .Wait(0.35f).Do(() => SoundManager.PlaySound("Sound/UI/Show_Dialogue_0001", AudioChannel.ChannelType.UserInterface))
                 .Tween(IntroPanelTween)
                 .Wait(0.15f).Do(() => SoundManager.PlaySound("Sound/UI/Select_Item_0000", AudioChannel.ChannelType.UserInterface))
                 .Tween(IntroBubbleTween)
                 .Wait(0.15f).Do(() => SoundManager.PlaySound("Sound/UI/Show_Window_Head_0000", AudioChannel.ChannelType.UserInterface))
                 .Tween(IntroDecisionTween)
                 .Wait(0.15f).Do(() => SoundManager.PlaySound("Sound/UI/Select_Item_0000", AudioChannel.ChannelType.UserInterface))
                 .Tween(IntroBadgeTween)
                 .Do(mBalanceViewModels.MoveToFront)
                 .Do(ShowFinished);

      // The hide chain undoes the intro: the balance moves to the back first, then the outro tween
      // plays, and HideFinished runs last.
      mAnimations.OnHide(this)
                 .Do(mBalanceViewModels.MoveToBack)
                 .Do(() => SoundManager.PlaySound("Sound/UI/Hide_Dialogue_0000", AudioChannel.ChannelType.UserInterface))
                 .Tween(OutroPanelTween)
                 .Do(HideFinished);
    }

    /// <summary>
    /// The animations and history entry exist only after SetData, so both are null-checked. The
    /// base class is disposed last, after everything this class created.
    /// </summary>
    public override void Dispose()
    {
      if (mAnimations != null)
        mAnimations.Dispose();

      mBindings.Dispose();

      if (mHistoryEntry != null)
        mHistoryEntry.Dispose();

      base.Dispose();
    }
  }
}
