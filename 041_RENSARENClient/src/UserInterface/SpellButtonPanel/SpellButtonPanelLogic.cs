/*
 * Drives one skill button in the combat UI. It wraps the layout's cost icon, cost label, checkbox
 * button, connector button and skill icon as logic elements, then SetData ties them to a skill
 * view model through one binding repository. SetData stores the skill and spawn selection first,
 * registers all bindings and sound animations, and only then initializes them. A derived
 * availability flag is recomputed from the turn order binding and drives the enabled state of both
 * buttons and the icon's saturation. A completed action message clears the checkbox, and Dispose
 * unregisters that handler before releasing animations and bindings.
 */
using System.Globalization;
using RENSAREN.Core.Compability.Interfaces.Timing;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ContentProvider;
using Dalvevio.Unity.LocalizationManagment;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.Configuration;
using RENSAREN.Client.Interfaces.UserInterface.SpellButtonPanel;
using RENSAREN.Client.Interfaces.ViewModels;
using RENSAREN.Client.Mission;
using RENSAREN.Client.UserInterface.Animations;
using RENSAREN.Client.UserInterface.Utilities;
using RENSAREN.Client.Visualization.Messages;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.SpellButtonPanel
{
  public class SpellButtonPanelLogic : AParsedUserInterfaceBase, ISpellButtonPanel
  {
    #region Element References
    /// <summary>
    /// Holds every binding registered in SetData; disposing it in Dispose releases them together.
    /// </summary>
    private readonly BindingRepository mBindings = new BindingRepository();
    /// <summary>
    /// Written only by the MultiBind in OnTurnOrderChanged and read by the three enabled/saturation
    /// bindings, so the buttons and icon always agree.
    /// </summary>
    private readonly IObservableVariable<bool> mIsAvailable = new ObservableBool();
    private readonly ObservableBool mIsPanelVisible = new ObservableBool();

    public ILogicPanel SpellButtonPanel { get; private set; }
    public ILogicSprite IconAether { get; private set; }
    public ILogicLabel SpellCosts { get; private set; }
    public ILogicCheckbox Button { get; private set; }
    public ILogicButton ButtonSubConnector { get; private set; }
    public ILogicSimpleTexture Icon { get; private set; }
    #endregion Element References

    private IUiConfiguration mUiConfig;
    private AnimationRepository mAnimations;

    private ISkillViewModel mSkill;
    private IObservableValue<ISpawnSelectionViewModel> mSpawnSelection;

    public SpellButtonPanelLogic(AssetBundle source)
      : base("UserInterface/CombatUI/Panels/SpellButtonPanel", source)
    {
      CreateLogicInstances();
    }

    private void CreateLogicInstances()
    {
      // The list must exist before the Add calls below; each element goes both into this list and
      // into the root panel's children.
      LogicElementList = new System.Collections.Generic.List<ILogicElement>();

      // The root panel has no parent and is assigned to Panel so the base class treats it as the
      // dialog root.
      SpellButtonPanel = new LogicPanel(null, "/SpellButtonPanel/SpellButtonPanel");
      Panel = SpellButtonPanel;

      IconAether = new LogicSprite(SpellButtonPanel, "/SpellButtonPanel/SpellCostGroup/IconAether");
      LogicElementList.Add(IconAether);
      SpellButtonPanel.Children.Add(IconAether);

      SpellCosts = new LogicLabel(SpellButtonPanel, "/SpellButtonPanel/SpellCostGroup/SpellCosts");
      LogicElementList.Add(SpellCosts);
      SpellButtonPanel.Children.Add(SpellCosts);

      Button = new LogicCheckbox(SpellButtonPanel, "/SpellButtonPanel/ButtonGroup/ScaleGroup/Button");
      LogicElementList.Add(Button);
      SpellButtonPanel.Children.Add(Button);

      ButtonSubConnector = new LogicButton(SpellButtonPanel, "/SpellButtonPanel/ButtonGroup/ScaleGroup/ButtonSubConnector");
      LogicElementList.Add(ButtonSubConnector);
      SpellButtonPanel.Children.Add(ButtonSubConnector);

      Icon = new LogicSimpleTexture(SpellButtonPanel, "/SpellButtonPanel/ButtonGroup/ScaleGroup/Icon");
      LogicElementList.Add(Icon);
      SpellButtonPanel.Children.Add(Icon);

    }

    protected override void InitializeLogicClass()
    {
      // Dispose unregisters this same handler, so the two calls must stay paired.
      MissionInstance.Messaging.Register<CompletedActionMessage>(OnActionCompleted);
    }

    private void OnActionCompleted(CompletedActionMessage message)
    {
      // Unchecks the toggle after any completed action so the activation does not stay selected;
      // skipped while the checkbox has no connector component.
      if (Button.ConnectorComponent != null) Button.Value = false;
    }

    #region Outside Data Bindings

    /// <summary>
    /// mSpawnSelection and mSkill are stored before any binding because OnTurnOrderChanged reads
    /// both when it runs.
    /// </summary>
    public void SetData(ISkillViewModel skill, IObservableValue<ISpawnSelectionViewModel> spawnSelection, IObservableValue<bool> isVisible, IUiConfiguration uiConfig,
      IUpdateDispatcher updateDispatcher, IObservableValue<ITurnOrderViewModel> turnOrder,
      IObservableVariable<bool> isTooltipOpen)
    {
      mSpawnSelection = spawnSelection;
      mSkill = skill;
      mUiConfig = uiConfig;
      // Animations exist only once SetData has run, which is why Dispose checks for null.
      mAnimations = new AnimationRepository(updateDispatcher);

      // Each time the turn order changes, OnTurnOrderChanged gets the new value and a repository
      // to register its bindings in.
      this.mBindings.BindHierarchicalNotNull(turnOrder, OnTurnOrderChanged);
      this.mBindings.Bind(isVisible, SpellButtonPanel.Visible());
      this.mBindings.Bind(this.mIsAvailable, Button.Enabled());
      this.mBindings.Bind(this.mIsAvailable, ButtonSubConnector.Enabled());
      this.mBindings.Bind(this.mIsAvailable, Icon.SaturationToBool());
      this.mBindings.Click(Button, skill.ToggleActivation);
      // The rage cost is written with invariant culture and inserted into the localized cost text.
      this.mBindings.Bind(skill.RageCosts, SpellCosts.Text(), (c) => LocalizationManager.Instance.TranslateText("CombatUserInterface_SpellDescription_Costs", c.ToString(CultureInfo.InvariantCulture)));
      this.mBindings.Tooltip(Button, isTooltipOpen.SetValue());

      var colorAvailable = Color.white;
      // Used for the cost label and aether icon when requirements are not fulfilled; white is used
      // when they are.
      var colorUnavailable = new Color(0.90196079f, 0.29411766f, 0.23529412f);

      this.mBindings.Bind(skill.AreRequirementsFullfilled, SpellCosts.Color(), (req) => req ? colorAvailable : colorUnavailable);
      this.mBindings.Bind(skill.AreRequirementsFullfilled, IconAether.Color(), (req) => req ? colorAvailable : colorUnavailable);

      // The icon texture is set once from the skill icon via the IconPathes.Button mapping and not
      // updated afterwards.
      this.mBindings.BindOnce(skill.Icon, Icon.Texture(), IconPathes.Button);

      // Plays the activation sound when AreRequirementsFullfilled satisfies Is.True.
      mAnimations.PlaySoundIf(skill.AreRequirementsFullfilled, Is.True, "Sound/UI/UI_Activated_0000");

      // Initialization comes after all registrations so every binding and the sound animation
      // start together.
      this.mBindings.Initialize();
      mAnimations.Initialize();
    }

    private void OnTurnOrderChanged(ITurnOrderViewModel turnOrder, BindingRepository bindings)
    {
      // Available only if all three hold: e.g. skill enabled, no spawn selection and own turn
      // gives true, while any non-null selection or the opponent's turn gives false and disables
      // the button.
      bindings.MultiBind(this.mSkill.IsEnabled, this.mSpawnSelection, turnOrder.IsOwn, this.mIsAvailable.SetValue(),
        (available, selection, isOwn) => available && selection == null && isOwn);
    }

    #endregion Outside Data Bindings

    public override void Dispose()
    {
      MissionInstance.Messaging.Unregister<CompletedActionMessage>(OnActionCompleted);

      // mAnimations is null if SetData was never called.
      if (mAnimations != null) mAnimations.Dispose();
      mBindings.Dispose();

      base.Dispose();
    }
  }
}
