/*
 * Drives the own-ship combat panel: the constructor builds logic elements for the root panel, an
 * aether label and a portrait texture, and SetData later supplies view-model observables, anchors
 * and callbacks. Once the ship view model is non-null, OnOwnShipSpawned templates one spell button
 * panel and one description panel per master spell into anchor slots 0 to 2. It also shows the
 * aether value as text and tweens it on each change. Child panels are attached through the add
 * callback and detached through the remove callback. Dispose relies on state that SetData creates
 * and undoes its message registration.
 */
using System;
using System.Globalization;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.Wrapper;
using Dalvevio.Unity.LocalizationManagment;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.OwnShipPanel;
using RENSAREN.Client.Interfaces.ViewModels;
using RENSAREN.Client.Interfaces.Visualization.Agents;
using RENSAREN.Client.Mission;
using RENSAREN.Client.UserInterface.Animations;
using RENSAREN.Client.UserInterface.DescriptionPanel;
using RENSAREN.Client.UserInterface.SpellButtonPanel;
using RENSAREN.Client.UserInterface.Utilities;
using RENSAREN.Client.Visualization.Messages;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.ServerClientCommons.Interfaces;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.OwnShipPanel
{
   public class OwnShipPanelLogic : AParsedUserInterfaceBase, IOwnShipPanel
   {
      private const float NUMBER_TWEEN_DURATION = 1.0f;

      private readonly BindingRepository mBindings = new BindingRepository();
      /// <summary>
      /// One tooltip flag per anchor index 0 to 2; the button panel and the description panel in
      /// the same slot get the same instance, so they share that slot's tooltip state.
      /// </summary>
      private readonly IObservableVariable<bool>[] mMasterSpellShowTooltip = new IObservableVariable<bool>[] {new ObservableBool(), new ObservableBool(), new ObservableBool()};
      private readonly ObservableBool mShowSpellDescriptions = new ObservableBool();
      private AnimationRepository mAnimations;
      private Action<IUserInterfaceBase, IAnchorWrapper> mAddPanelCallback;
      private IAnchorWrapper[] mMasterSpellButtonAnchors;
      private IAnchorWrapper[] mMasterSpellDescriptionAnchors;
      private IObservableValue<ISpawnSelectionViewModel> mSpawnSelection;
      /// <summary>
      /// Holds the latest aether amount, copied from the view model in OnOwnShipSpawned; its
      /// changes are what trigger the label tween.
      /// </summary>
      private IObservableVariable<int> mCurrentAether = new ObservableInt();
      private IObservableValue<bool> mIsUiVisible;
      private Func<IVisualEntity, bool> mIsOwnEntity;
      private IObservableValue<ITurnOrderViewModel> mTurnOrder;
      private Action<IUserInterfaceBase> mRemovePanelCallback;
      /// <summary>
      /// Increases by one for every child panel created, of either kind, and is never reset, so
      /// each later panel gets a higher depth offset than the ones before.
      /// </summary>
      private int mPanelDepthOffset;
      private IUIContext mUiContext;
#pragma warning disable 649
      private ILogicPanel _Panel;
#pragma warning restore 649
      public ILogicPanel OwnShipPanel
      {
         get { return _Panel; }
         private set { _Panel = value; }
      }
      private ILogicLabel _Aether;
      public ILogicLabel Aether
      {
         get { return _Aether; }
         private set { _Aether = value; }
      }
      private ILogicSimpleTexture _ShipPortrait;
      public ILogicSimpleTexture ShipPortrait
      {
         get { return _ShipPortrait; }
         private set { _ShipPortrait = value; }
      }

      /// <summary>
      /// The path names the panel prefab for the base class; creating the logic elements here makes
      /// Aether and ShipPortrait non-null before SetData binds to them.
      /// </summary>
      public OwnShipPanelLogic(AssetBundle source = null) : base("UserInterface/CombatUI/Panels/OwnShipPanel", source)
      {
         CreateLogicInstances();
      }

      /// <summary>
      /// Each element is added both to LogicElementList and to the root panel's Children, and its
      /// path mirrors its place under /OwnShipPanel in the prefab.
      /// </summary>
      private void CreateLogicInstances()
      {
         LogicElementList = new System.Collections.Generic.List<ILogicElement>();
         OwnShipPanel = new LogicPanel(null, "/OwnShipPanel/OwnShipPanel");
         Panel = OwnShipPanel;
         Aether = new LogicLabel(OwnShipPanel, "/OwnShipPanel/AetherGroup/Aether");
         LogicElementList.Add(Aether);
         OwnShipPanel.Children.Add(Aether);
         ShipPortrait = new LogicSimpleTexture(OwnShipPanel, "/OwnShipPanel/ShipPortrait");
         LogicElementList.Add(ShipPortrait);
         OwnShipPanel.Children.Add(ShipPortrait);
      }

      public void SetData(IObservableValue<IShipViewModel> shipProperty, IObservableValue<ISpawnSelectionViewModel> spawnSelection,
         IObservableValue<bool> isVisible, Func<IVisualEntity, bool> isOwnEntity,
         Action<IUserInterfaceBase, IAnchorWrapper> addPanelCallback,
         IAnchorWrapper[] masterSpellButtonAnchors, IAnchorWrapper[] masterSpellDescriptionAnchors,
         IObservableValue<ITurnOrderViewModel> turnOrder, Action<IUserInterfaceBase> removePanelCallback, IUIContext uiContext)
      {
         mUiContext = uiContext;
         mTurnOrder = turnOrder;
         // Dispose calls mAnimations.Dispose, so SetData has to run before Dispose.
         mAnimations = new AnimationRepository(uiContext.UpdateDispatcher);

         mIsOwnEntity = isOwnEntity;
         mIsUiVisible = isVisible;
         mSpawnSelection = spawnSelection;
         mMasterSpellDescriptionAnchors = masterSpellDescriptionAnchors;
         mMasterSpellButtonAnchors = masterSpellButtonAnchors;
         mAddPanelCallback = addPanelCallback;
         mRemovePanelCallback = removePanelCallback;

         // OnOwnShipSpawned runs through the update dispatcher only for a non-null ship and
         // registers its bindings and animations on the repositories it is handed.
         mBindings.BindHierarchicalNotNull(shipProperty, OnOwnShipSpawned, uiContext.UpdateDispatcher);

         mBindings.Bind(isVisible, this.Visible());
         // Initialize comes after every Bind above, so all registered bindings take effect
         // together.
         mBindings.Initialize();
         mAnimations.Initialize();
         MissionInstance.Messaging.Register<StartedSkillActivationMessage>(OnStartedSkill);
      }

      private void OnStartedSkill(StartedSkillActivationMessage message)
      {
         // Skills started by other entities leave the flag unchanged.
         if (mIsOwnEntity(message.SourceEntity))
            mShowSpellDescriptions.Value = false;
      }

      private void OnOwnShipSpawned(IShipViewModel viewModel, BindingRepository bindings, AnimationRepository animations)
      {
         // The three anchor indices match the length of the anchor arrays and of
         // mMasterSpellShowTooltip, and each spell's rage cost is passed as the selector.
         bindings.Template(viewModel.MasterSpells, CreateMasterSpellButtonPanel, DisposeSpellButtonPanel, new[] {0, 1, 2}, mMasterSpellButtonAnchors, skill => skill.RageCosts.Value, true);
         bindings.Template(viewModel.MasterSpells, CreateMasterSpellDescriptionPanel, DisposeDescriptionButtonPanel, new[] {0, 1, 2}, mMasterSpellDescriptionAnchors, skill => skill.RageCosts.Value, true);

         // Sets the label once from the current value, formatted with the invariant culture before
         // translation, so a value of 12 is passed as "12" whatever the user's locale.
         bindings.BindOnce(viewModel.Aether.Value.CurrentAether, Aether.Text(), v => LocalizationManager.Instance.TranslateText("OwnShip_CurrentAether", v.ToString(CultureInfo.InvariantCulture)));
         bindings.BindOnce(viewModel.Icon, ShipPortrait.Texture(), IconPathes.Button);

         // Every change of the aether view model copies its CurrentAether into mCurrentAether,
         // which feeds the trigger below.
         bindings.Bind(viewModel.Aether, mCurrentAether.SetValue(), v => mCurrentAether.Value = v.CurrentAether);
         // The trigger accepts every change and moves the label text linearly to the new amount
         // over NUMBER_TWEEN_DURATION seconds, using the same translation key as the one-time
         // text.
         animations.TriggerOn(mCurrentAether, a => true)
                .Linear(Aether.Text(), NUMBER_TWEEN_DURATION, v => LocalizationManager.Instance.TranslateText("OwnShip_CurrentAether", v.ToString(CultureInfo.InvariantCulture)));
      }

      private DescriptionPanelLogic CreateMasterSpellDescriptionPanel(ISkillViewModel spell, int anchorIndex)
      {
         DescriptionPanelLogic descriptionPanel = new DescriptionPanelLogic(null);
         // The panel is attached at its slot's anchor before its depth is set and before it gets
         // its data.
         mAddPanelCallback(descriptionPanel, mMasterSpellDescriptionAnchors[anchorIndex]);
         descriptionPanel.AdjustDepth(mPanelDepthOffset++);
         descriptionPanel.SetData(spell, mIsUiVisible, mMasterSpellShowTooltip[anchorIndex], mUiContext);
         return descriptionPanel;
      }

      private SpellButtonPanelLogic CreateMasterSpellButtonPanel(ISkillViewModel spell, int anchorIndex)
      {
         SpellButtonPanelLogic panel = new SpellButtonPanelLogic(null);
         mAddPanelCallback(panel, mMasterSpellButtonAnchors[anchorIndex]);
         panel.AdjustDepth(mPanelDepthOffset++);
         panel.SetData(spell, mSpawnSelection, mIsUiVisible, mUiContext.Config, mUiContext.UpdateDispatcher, mTurnOrder,
            mMasterSpellShowTooltip[anchorIndex]);
         return panel;
      }

      private void DisposeSpellButtonPanel(SpellButtonPanelLogic panel)
      {
         Logger.Debug("Disposing spell button");
         // The button panel is disposed before it is removed, while the description panel below is
         // removed before it is disposed.
         panel.Dispose();
         mRemovePanelCallback(panel);
      }

      private void DisposeDescriptionButtonPanel(DescriptionPanelLogic panel)
      {
         mRemovePanelCallback(panel);
         panel.Dispose();
      }

      public override void Dispose()
      {
         // Unregistering first stops OnStartedSkill from firing during teardown; the base class is
         // disposed last.
         MissionInstance.Messaging.Unregister<StartedSkillActivationMessage>(OnStartedSkill);
         mAnimations.Dispose();
         mBindings.Dispose();
         base.Dispose();
      }

      /// <summary>
      /// Left empty because the elements are built in the constructor and the bindings in SetData.
      /// </summary>
      protected override void InitializeLogicClass()
      {
      }
   }
}
