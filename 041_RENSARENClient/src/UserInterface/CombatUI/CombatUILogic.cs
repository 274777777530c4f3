/*
 * Builds and runs the combat-screen UI. Fixed panels are each placed on a screen anchor created by
 * the logic root, while captain, character, turn-order, skill and floating-text panels are created
 * on demand and attached through the base class's AddPanel, some of them following 3D game objects
 * through the main camera. The full constructor first chains to the panel-placing constructors,
 * then gives every panel its slice of the mission view model, registers bindings in one
 * BindingRepository and subscribes to connection, reconnect, floating-text and skill-start events.
 * A shared ObservableBool for skill descriptions and the per-kind depth counters are the state
 * these panels share. Surrender runs through one queued user-input history entry and a single
 * confirmation dialog, and Dispose removes every subscription before it disposes the bindings, the
 * mission view model and the base scene.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.Wrapper;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.NGUI.DataBinding;
using UnityEngine;
using Dalvevio.Unity.LocalizationManagment;
using RENSAREN.Client.Interfaces.UserInterface.CombatUI;
using RENSAREN.Client.Interfaces.ClientConnectionState;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.PlayerDisconnectScene;
using RENSAREN.Client.UserInterface.CaptainPanel;
using RENSAREN.Client.UserInterface.OkCancelDialogScene;
using RENSAREN.Client.UserInterface.OrderButtonPanel;
using RENSAREN.Client.UserInterface.SettingsScene;
using RENSAREN.Client.Interfaces.UserInterface.AchievementWindowPanel;
using RENSAREN.Client.Interfaces.UserInterface.ActiveCharacterPanel;
using RENSAREN.Client.Interfaces.UserInterface.CharacterSpawnPanel;
using RENSAREN.Client.Interfaces.UserInterface.CombatChatButtonPanel;
using RENSAREN.Client.Interfaces.UserInterface.CombatChatWindowPanel;
using RENSAREN.Client.Interfaces.UserInterface.DescriptionPanel;
using RENSAREN.Client.Interfaces.UserInterface.HelpMessagePanel;
using RENSAREN.Client.Interfaces.UserInterface.SystemMessagePanel;
using RENSAREN.Client.Interfaces.UserInterface.OpponentNamePanel;
using RENSAREN.Client.Interfaces.UserInterface.OwnNamePanel;
using RENSAREN.Client.Interfaces.UserInterface.OwnShipPanel;
using RENSAREN.Client.Interfaces.UserInterface.SettingsButtonPanel;
using RENSAREN.Client.Interfaces.UserInterface.SkillButtonPanel;
using RENSAREN.Client.Interfaces.UserInterface.SpawnPanel;
using RENSAREN.Client.Interfaces.UserInterface.TurnTimerPanel;
using RENSAREN.Client.Interfaces.UserInterface.LoadoutContentInfoPanel;
using RENSAREN.Client.Interfaces.UserInterface.CombatSkipTutorialButtonPanel;
using RENSAREN.Client.UserInterface.AchievementWindowPanel;
using RENSAREN.Client.UserInterface.ActiveCharacterPanel;
using RENSAREN.Client.UserInterface.CharacterPanel;
using RENSAREN.Client.UserInterface.CharacterSpawnPanel;
using RENSAREN.Client.UserInterface.CombatChatButtonPanel;
using RENSAREN.Client.UserInterface.CombatChatWindowPanel;
using RENSAREN.Client.UserInterface.CombatSkipTutorialButtonPanel;
using RENSAREN.Client.UserInterface.DescriptionPanel;
using RENSAREN.Client.UserInterface.FloatingTextPanel;
using RENSAREN.Client.UserInterface.HelpMessagePanel;
using RENSAREN.Client.UserInterface.LoadoutContentInfoPanel;
using RENSAREN.Client.UserInterface.OpponentNamePanel;
using RENSAREN.Client.UserInterface.OwnNamePanel;
using RENSAREN.Client.UserInterface.OwnShipPanel;
using RENSAREN.Client.UserInterface.SettingsButtonPanel;
using RENSAREN.Client.UserInterface.SkillButtonPanel;
using RENSAREN.Client.UserInterface.SpawnPanel;
using RENSAREN.Client.UserInterface.SystemMessagePanel;
using RENSAREN.Client.UserInterface.TurnTimerPanel;
using RENSAREN.Client.UserInterface.ViewModels;
using RENSAREN.Client.UserInterface.ViewModels.Common;
using RENSAREN.Client.UserInterface.ViewModels.MetaUI;
using RENSAREN.UnityCommons.Interfaces.Visualization.Camera;
using RENSAREN.UnityCommons.Interfaces.Visualization.Utilities;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.Client.Interfaces.ViewModels;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
using RENSAREN.Client.Interfaces.Visualization.Agents;
using RENSAREN.Client.Interfaces.Visualization.Picker;
using RENSAREN.Client.Interfaces.Tutorial;
using RENSAREN.Client.Mission;
using RENSAREN.Client.Visualization.Messages;
using RENSAREN.Core.Compability.Logging;

namespace RENSAREN.Client.UserInterface.CombatUI
{
  /// <summary>
  /// Serves two roles at once: a combat scene that exposes its fixed panels and anchors to the base
  /// class through Panels and Anchors, and a floating-text spawner through Spawn, which lets
  /// callers place texts over arbitrary game objects.
  /// </summary>
  public class CombatUILogic : ABaseUserInterfaceScene, ICombatUI, IFloatingTextSpawner
  {
    /// <summary>
    /// One flag shared by the active character, spawn selection, loadout info and turn-order
    /// panels, so one of them can change what the others show. It starts false in the full
    /// constructor and is set back to false by OnStartedSkill whenever an own entity starts a
    /// skill.
    /// </summary>
    private readonly ObservableBool mShowSkillDescriptions;

    /// <summary>
    /// Camera used by every game-object anchor (Add3dAnchoredPanel and Spawn) to project a 3D
    /// object into UI space.
    /// </summary>
    private readonly ICameraController mMainCamera;
    /// <summary>
    /// Kept so that anchors and the surrender dialog can be created after construction.
    /// </summary>
    private readonly ILogicRoot mLogicRoot;
    /// <summary>
    /// Source of nearly all panel data; Dispose disposes it too, so it must not be used after this
    /// scene is disposed.
    /// </summary>
    private readonly IMissionViewModel mMissionViewModel;
    private readonly Interfaces.UserInterface.IMissionUserInterfaceManager mMissionUserInterfaceManager;
    /// <summary>
    /// Holds every binding made here: ships, characters and turn order. Its Initialize runs once
    /// after all of them are registered, and its Dispose in Dispose releases them together.
    /// </summary>
    private readonly BindingRepository mBindings = new BindingRepository();

    /// <summary>
    /// Every anchor is created once in the panel-placing constructor and is never reassigned
    /// afterwards, because the setters are private. Some anchors carry a fixed panel, and others
    /// are handed to SetData calls or to CreateTurnOrderDisplay and SetupSkillPanel, which attach
    /// panels created later.
    /// </summary>
    public IAnchorWrapper Anchor_Achievement0 { get; private set; }
    public IAnchorWrapper Anchor_Character1 { get; private set; }
    public IAnchorWrapper Anchor_CharacterName2 { get; private set; }
    public IAnchorWrapper Anchor_CharacterOrder_013 { get; private set; }
    public IAnchorWrapper Anchor_CharacterOrder_024 { get; private set; }
    public IAnchorWrapper Anchor_CharacterOrder_035 { get; private set; }
    public IAnchorWrapper Anchor_CharacterOrder_046 { get; private set; }
    public IAnchorWrapper Anchor_CharacterOrder_057 { get; private set; }
    public IAnchorWrapper Anchor_CharacterOrder_068 { get; private set; }
    public IAnchorWrapper Anchor_CharacterSpawn_Active9 { get; private set; }
    public IAnchorWrapper Anchor_CombatChatButton10 { get; private set; }
    public IAnchorWrapper Anchor_CombatChatWindow11 { get; private set; }
    public IAnchorWrapper BackgroundShadow12 { get; private set; }        
    public IAnchorWrapper ButtonShadow13 { get; private set; }        
    public IAnchorWrapper BorderCenter14 { get; private set; }        
    public IAnchorWrapper BorderLeft15 { get; private set; }        
    public IAnchorWrapper BorderRight16 { get; private set; }        
    public IAnchorWrapper Anchor_EnemyShip17 { get; private set; }
    public IAnchorWrapper Anchor_HelpMessage18 { get; private set; }
    public IAnchorWrapper Anchor_Messages19 { get; private set; }
    public IAnchorWrapper Anchor_OpponentName20 { get; private set; }
    public IAnchorWrapper Anchor_OwnName21 { get; private set; }
    public IAnchorWrapper Anchor_OwnShip22 { get; private set; }
    public IAnchorWrapper Anchor_SettingsButton23 { get; private set; }
    public IAnchorWrapper Anchor_SkillButton_0124 { get; private set; }
    public IAnchorWrapper Anchor_SkillButton_0225 { get; private set; }
    public IAnchorWrapper Anchor_SkillButton_0326 { get; private set; }
    public IAnchorWrapper Anchor_SkillDescription_01_Contracted27 { get; private set; }
    public IAnchorWrapper Anchor_SkillDescription_01_Expanded28 { get; private set; }
    public IAnchorWrapper Anchor_SkillDescription_02_Contracted29 { get; private set; }
    public IAnchorWrapper Anchor_SkillDescription_02_Expanded30 { get; private set; }
    public IAnchorWrapper Anchor_SkillDescription_03_Contracted31 { get; private set; }
    public IAnchorWrapper Anchor_SkillDescription_03_Expanded32 { get; private set; }
    public IAnchorWrapper Anchor_SpawnPanel33 { get; private set; }
    public IAnchorWrapper AngularTop34 { get; private set; }        
    public IAnchorWrapper BorderTop35 { get; private set; }        
    public IAnchorWrapper BackgroundShadow36 { get; private set; }        
    public IAnchorWrapper BorderRight37 { get; private set; }        
    public IAnchorWrapper AngularBottom38 { get; private set; }        
    public IAnchorWrapper BorderBottom39 { get; private set; }        
    public IAnchorWrapper ShadowBottom40 { get; private set; }        
    public IAnchorWrapper ContentGroup41 { get; private set; }        
    public IAnchorWrapper Anchor_SpellButton_0142 { get; private set; }
    public IAnchorWrapper Anchor_SpellButton_0243 { get; private set; }
    public IAnchorWrapper Anchor_SpellButton_0344 { get; private set; }
    public IAnchorWrapper Anchor_SpellDescription_01_Contracted45 { get; private set; }
    public IAnchorWrapper Anchor_SpellDescription_01_Expanded46 { get; private set; }
    public IAnchorWrapper Anchor_SpellDescription_02_Contracted47 { get; private set; }
    public IAnchorWrapper Anchor_SpellDescription_02_Expanded48 { get; private set; }
    public IAnchorWrapper Anchor_SpellDescription_03_Contracted49 { get; private set; }
    public IAnchorWrapper Anchor_SpellDescription_03_Expanded50 { get; private set; }
    public IAnchorWrapper Anchor_TurnTimer51 { get; private set; }
    public IAnchorWrapper Anchor_LoadoutContentInfo52 { get; private set; }
    public IAnchorWrapper Anchor_SkipTutorialButton53 { get; private set; }
    /// <summary>
    /// Fixed panels, each set exactly once in the panel-placing constructor and attached to its
    /// anchor there. The full constructor later calls SetData on them.
    /// </summary>
    public IAchievementWindowPanel AchievementWindowPanel { get; private set; }
    public IActiveCharacterPanel ActiveCharacterPanel { get; private set; }
    public ICharacterSpawnPanel CharacterSpawnPanel { get; private set; }
    public ICombatChatButtonPanel CombatChatButtonPanel { get; private set; }
    public ICombatChatWindowPanel CombatChatWindowPanel { get; private set; }
    public IHelpMessagePanel HelpMessagePanel { get; private set; }
    public ISystemMessagePanel SystemMessagePanel { get; private set; }
    public IOpponentNamePanel OpponentNamePanel { get; private set; }
    public IOwnNamePanel OwnNamePanel { get; private set; }
    public IOwnShipPanel OwnShipPanel { get; private set; }
    public ISettingsButtonPanel SettingsButtonPanel { get; private set; }
    public ISkillButtonPanel SkillButtonPanel { get; private set; }
    public ISpawnPanel SpawnPanel { get; private set; }
    public ITurnTimerPanel TurnTimerPanel { get; private set; }
    public ILoadoutContentInfoPanel LoadoutContentInfoPanel { get; private set; }
    public ICombatSkipTutorialButtonPanel CombatSkipTutorialButtonPanel { get; private set; }
    
    /// <summary>
    /// Yields the sixteen fixed panel properties in a fixed order, and nothing else. Panels added
    /// later through AddPanel (captain, character, turn-order, extra skill buttons, descriptions,
    /// floating texts) do not appear here. Since this is an iterator, it reads the properties anew
    /// on each enumeration.
    /// </summary>
    public override IEnumerable<IUserInterfaceBase> Panels
    {
      get
      {
        yield return AchievementWindowPanel;
        yield return ActiveCharacterPanel;
        yield return CharacterSpawnPanel;
        yield return CombatChatButtonPanel;
        yield return CombatChatWindowPanel;
        yield return HelpMessagePanel;
        yield return SystemMessagePanel;
        yield return OpponentNamePanel;
        yield return OwnNamePanel;
        yield return OwnShipPanel;
        yield return SettingsButtonPanel;
        yield return SkillButtonPanel;
        yield return SpawnPanel;
        yield return TurnTimerPanel;
        yield return LoadoutContentInfoPanel;
        yield return CombatSkipTutorialButtonPanel;
      }
    }

    /// <summary>
    /// Yields all fifty-four anchors, suffixes 0 to 53, in the same order in which the constructor
    /// creates them, including those that never get a panel in this class.
    /// </summary>
    public override IEnumerable<IAnchorWrapper> Anchors
    {
      get
      {
        yield return Anchor_Achievement0;
        yield return Anchor_Character1;
        yield return Anchor_CharacterName2;
        yield return Anchor_CharacterOrder_013;
        yield return Anchor_CharacterOrder_024;
        yield return Anchor_CharacterOrder_035;
        yield return Anchor_CharacterOrder_046;
        yield return Anchor_CharacterOrder_057;
        yield return Anchor_CharacterOrder_068;
        yield return Anchor_CharacterSpawn_Active9;
        yield return Anchor_CombatChatButton10;
        yield return Anchor_CombatChatWindow11;
        yield return BackgroundShadow12;
        yield return ButtonShadow13;
        yield return BorderCenter14;
        yield return BorderLeft15;
        yield return BorderRight16;
        yield return Anchor_EnemyShip17;
        yield return Anchor_HelpMessage18;
        yield return Anchor_Messages19;
        yield return Anchor_OpponentName20;
        yield return Anchor_OwnName21;
        yield return Anchor_OwnShip22;
        yield return Anchor_SettingsButton23;
        yield return Anchor_SkillButton_0124;
        yield return Anchor_SkillButton_0225;
        yield return Anchor_SkillButton_0326;
        yield return Anchor_SkillDescription_01_Contracted27;
        yield return Anchor_SkillDescription_01_Expanded28;
        yield return Anchor_SkillDescription_02_Contracted29;
        yield return Anchor_SkillDescription_02_Expanded30;
        yield return Anchor_SkillDescription_03_Contracted31;
        yield return Anchor_SkillDescription_03_Expanded32;
        yield return Anchor_SpawnPanel33;
        yield return AngularTop34;
        yield return BorderTop35;
        yield return BackgroundShadow36;
        yield return BorderRight37;
        yield return AngularBottom38;
        yield return BorderBottom39;
        yield return ShadowBottom40;
        yield return ContentGroup41;
        yield return Anchor_SpellButton_0142;
        yield return Anchor_SpellButton_0243;
        yield return Anchor_SpellButton_0344;
        yield return Anchor_SpellDescription_01_Contracted45;
        yield return Anchor_SpellDescription_01_Expanded46;
        yield return Anchor_SpellDescription_02_Contracted47;
        yield return Anchor_SpellDescription_02_Expanded48;
        yield return Anchor_SpellDescription_03_Contracted49;
        yield return Anchor_SpellDescription_03_Expanded50;
        yield return Anchor_TurnTimer51;
        yield return Anchor_LoadoutContentInfo52;
        yield return Anchor_SkipTutorialButton53;
      }
    }

    /// <summary>
    /// Created in the full constructor. The surrender history entry hides it without disposing it,
    /// so it can be shown again later.
    /// </summary>
    private readonly SettingsSceneLogic mSettingsScene;
    /// <summary>
    /// Non-null while a surrender dialog exists. ShowSurrenderConfirmation returns early on a
    /// non-null value, so the settings button and the history entry cannot stack two dialogs.
    /// </summary>
    private OkCancelDialogSceneLogic mConfirmationDialog;
    /// <summary>
    /// Depth counters, one per kind of panel. Each new panel takes the current value and the
    /// counter then grows by one, so the first character panel gets depth offset 0, the second 1,
    /// and so on. The counters never go back down.
    /// </summary>
    private int mCharacterPanelDepthOffset;
    private int mSkillPanelDepthOffset;
    private int mTurnOrderPanelDepthOffset;
    private int mShipPanelDepthOffset;
    /// <summary>
    /// At most one disconnect notice exists at a time: every show disposes the previous one first,
    /// and null means none is shown.
    /// </summary>
    private IPlayerDisconnectScene mPlayerDisconnectedScene;
    /// <summary>
    /// Read once in the full constructor from the connection dispatcher. It is the countdown length
    /// used when a reconnect attempt is announced, unlike OnSoftDisconnected, which gets its own
    /// time left.
    /// </summary>
    private readonly float mReconnectTime;
    private readonly IClientConnectionStateDispatcher mClientConnectionStateDispatcher;
    private readonly IMissionReconnectDispatcher mMissionReconnectDispatcher;
    private readonly IUIContext mUiContext;
    /// <summary>
    /// The currently queued back-input entry. It is replaced each time
    /// QueueHideSettingsAndShowSurrenderConfirmationEntry runs and disposed when it fires.
    /// </summary>
    private IUserHistoryEntry mHideSettingsAndShowSurrenderConfirmationEntry;

    /// <summary>
    /// Creates one default logic object for each fixed panel and passes them on in the exact
    /// parameter order of the next constructor, so the two lists must stay in step when a panel is
    /// added or removed.
    /// </summary>
    public CombatUILogic(ILogicRoot logicRoot)
      : this(logicRoot,
        new AchievementWindowPanelLogic(
        ),
        new ActiveCharacterPanelLogic(
        ),
        new CharacterSpawnPanelLogic(
        ),
        new CombatChatButtonPanelLogic(
        ),
        new CombatChatWindowPanelLogic(
        ),
        new HelpMessagePanelLogic(
        ),
        new SystemMessagePanelLogic(
        ),
        new OpponentNamePanelLogic(
        ),
        new OwnNamePanelLogic(
        ),
        new OwnShipPanelLogic(
        ),
        new SettingsButtonPanelLogic(
        ),
        new SkillButtonPanelLogic(
        ),
        new SpawnPanelLogic(
        ),
        new TurnTimerPanelLogic(
        ),
        new LoadoutContentInfoPanelLogic(
        ),
        new CombatSkipTutorialButtonPanelLogic(
        ))
    {
    }

    /// <summary>
    /// For each fixed panel, creates its anchor, stores the panel, attaches it to the anchor and
    /// then resets its z position. The anchor must exist before AttachPanelToAnchor, and the
    /// position is read after attaching so that the x and y set by the attachment are kept. Anchors
    /// without a fixed panel are only created here.
    /// </summary>
    public CombatUILogic(ILogicRoot logicRoot, IAchievementWindowPanel achievementwindowpanel, IActiveCharacterPanel activecharacterpanel, ICharacterSpawnPanel characterspawnpanel, ICombatChatButtonPanel combatchatbuttonpanel, ICombatChatWindowPanel combatchatwindowpanel, IHelpMessagePanel helpmessagepanel, ISystemMessagePanel systemmessagepanel, IOpponentNamePanel opponentnamepanel, IOwnNamePanel ownnamepanel, IOwnShipPanel ownshippanel, ISettingsButtonPanel settingsbuttonpanel, ISkillButtonPanel skillbuttonpanel, ISpawnPanel spawnpanel, ITurnTimerPanel turntimerpanel, ILoadoutContentInfoPanel loadoutcontentinfopanel, ICombatSkipTutorialButtonPanel combatskiptutorialbuttonpanel)
      : base(logicRoot)
    {
      
      // Achievement window: top-right side, with a last vector of (-250, -10), i.e. 250 to the
      // left of and 10 below that corner in the same units as the other offsets.
      Anchor_Achievement0 = logicRoot.CreateAnchor("Anchor_Achievement0", UIAnchor.Side.TopRight, new Vector2(0.000F, +0.000F), new Vector2(-250.0f, -10.0f), null);
      AchievementWindowPanel = achievementwindowpanel;
      logicRoot.AttachPanelToAnchor(AchievementWindowPanel, Anchor_Achievement0);
      // Rebuilds the position with the same x and y and a z of 0, so only depth along z changes.
      // The same pattern follows for every fixed panel.
      AchievementWindowPanel.Position = new Vector3(AchievementWindowPanel.Position.x, AchievementWindowPanel.Position.y, 0.0f);
      Anchor_Character1 = logicRoot.CreateAnchor("Anchor_Character1", UIAnchor.Side.BottomRight, new Vector2(0.000F, +0.000F), new Vector2(1.0f, 0.0f), null);
      ActiveCharacterPanel = activecharacterpanel;
      logicRoot.AttachPanelToAnchor(ActiveCharacterPanel, Anchor_Character1);
      ActiveCharacterPanel.Position = new Vector3(ActiveCharacterPanel.Position.x, ActiveCharacterPanel.Position.y, 0.0f);
      Anchor_CharacterName2 = logicRoot.CreateAnchor("Anchor_CharacterName2", UIAnchor.Side.BottomRight, new Vector2(0.000F, +0.000F), new Vector2(-156.0f, 635.0f), null);
      // Six turn-order anchors on the bottom side, with x stepping by 100 from -250 to 250,
      // symmetric about zero. CreateTurnOrderDisplay later indexes them in this order, slot 0 on
      // the -250 anchor.
      Anchor_CharacterOrder_013 = logicRoot.CreateAnchor("Anchor_CharacterOrder_013", UIAnchor.Side.Bottom, new Vector2(0.000F, +0.000F), new Vector2(-250.0f, +0.000F), null);
      Anchor_CharacterOrder_024 = logicRoot.CreateAnchor("Anchor_CharacterOrder_024", UIAnchor.Side.Bottom, new Vector2(0.000F, +0.000F), new Vector2(-150.0f, 0.0f), null);
      Anchor_CharacterOrder_035 = logicRoot.CreateAnchor("Anchor_CharacterOrder_035", UIAnchor.Side.Bottom, new Vector2(0.000F, +0.000F), new Vector2(-50.0f, +0.000F), null);
      Anchor_CharacterOrder_046 = logicRoot.CreateAnchor("Anchor_CharacterOrder_046", UIAnchor.Side.Bottom, new Vector2(0.000F, +0.000F), new Vector2(50.0f, +0.000F), null);
      Anchor_CharacterOrder_057 = logicRoot.CreateAnchor("Anchor_CharacterOrder_057", UIAnchor.Side.Bottom, new Vector2(0.000F, +0.000F), new Vector2(150.0f, 0.0f), null);
      Anchor_CharacterOrder_068 = logicRoot.CreateAnchor("Anchor_CharacterOrder_068", UIAnchor.Side.Bottom, new Vector2(0.000F, +0.000F), new Vector2(250.0f, +0.000F), null);
      Anchor_CharacterSpawn_Active9 = logicRoot.CreateAnchor("Anchor_CharacterSpawn_Active9", UIAnchor.Side.TopLeft, new Vector2(0.000F, +0.000F), new Vector2(270.0f, -210.0f), null);
      CharacterSpawnPanel = characterspawnpanel;
      logicRoot.AttachPanelToAnchor(CharacterSpawnPanel, Anchor_CharacterSpawn_Active9);
      CharacterSpawnPanel.Position = new Vector3(CharacterSpawnPanel.Position.x, CharacterSpawnPanel.Position.y, 0.0f);
      Anchor_CombatChatButton10 = logicRoot.CreateAnchor("Anchor_CombatChatButton10", UIAnchor.Side.TopLeft, new Vector2(0.000F, +0.000F), new Vector2(50.0f, +0.000F), null);
      CombatChatButtonPanel = combatchatbuttonpanel;
      logicRoot.AttachPanelToAnchor(CombatChatButtonPanel, Anchor_CombatChatButton10);
      CombatChatButtonPanel.Position = new Vector3(CombatChatButtonPanel.Position.x, CombatChatButtonPanel.Position.y, 0.0f);
      Anchor_CombatChatWindow11 = logicRoot.CreateAnchor("Anchor_CombatChatWindow11", UIAnchor.Side.TopLeft, new Vector2(0.000F, +0.000F), new Vector2(246.0f, (-138.0f)), null);
      CombatChatWindowPanel = combatchatwindowpanel;
      logicRoot.AttachPanelToAnchor(CombatChatWindowPanel, Anchor_CombatChatWindow11);
      CombatChatWindowPanel.Position = new Vector3(CombatChatWindowPanel.Position.x, CombatChatWindowPanel.Position.y, 0.0f);
      BackgroundShadow12 = logicRoot.CreateAnchor("BackgroundShadow12", UIAnchor.Side.TopLeft, new Vector2(0.000F, +0.000F), new Vector2(+0.000F, +0.000F), null);
      ButtonShadow13 = logicRoot.CreateAnchor("ButtonShadow13", UIAnchor.Side.TopLeft, new Vector2(0.000F, +0.000F), new Vector2(+0.000F, +0.000F), null);
      BorderCenter14 = logicRoot.CreateAnchor("BorderCenter14", UIAnchor.Side.Center, new Vector2(0.000F, +0.000F), new Vector2(3.0f, 0.0f), null);
      BorderLeft15 = logicRoot.CreateAnchor("BorderLeft15", UIAnchor.Side.Left, new Vector2(0.000F, +0.000F), new Vector2(0.0f, -1.0f), null);
      BorderRight16 = logicRoot.CreateAnchor("BorderRight16", UIAnchor.Side.Right, new Vector2(0.000F, +0.000F), new Vector2(+0.000F, +0.000F), null);
      Anchor_EnemyShip17 = logicRoot.CreateAnchor("Anchor_EnemyShip17", UIAnchor.Side.Top, new Vector2(0.000F, +0.000F), new Vector2(81.0f, -61.0f), null);
      Anchor_HelpMessage18 = logicRoot.CreateAnchor("Anchor_HelpMessage18", UIAnchor.Side.Top, new Vector2(0.000F, +0.000F), new Vector2(+0.000F, -150.0f), null);
      HelpMessagePanel = helpmessagepanel;
      logicRoot.AttachPanelToAnchor(HelpMessagePanel, Anchor_HelpMessage18);
      HelpMessagePanel.Position = new Vector3(HelpMessagePanel.Position.x, HelpMessagePanel.Position.y, 0.0f);
      Anchor_Messages19 = logicRoot.CreateAnchor("Anchor_Messages19", UIAnchor.Side.Center, new Vector2(0.000F, +0.000F), new Vector2(+0.000F, +0.000F), null);
      SystemMessagePanel = systemmessagepanel;
      logicRoot.AttachPanelToAnchor(SystemMessagePanel, Anchor_Messages19);
      SystemMessagePanel.Position = new Vector3(SystemMessagePanel.Position.x, SystemMessagePanel.Position.y, 0.0f);
      Anchor_OpponentName20 = logicRoot.CreateAnchor("Anchor_OpponentName20", UIAnchor.Side.Top, new Vector2(0.000F, +0.000F), new Vector2(170.0f, -24.0f), null);
      OpponentNamePanel = opponentnamepanel;
      logicRoot.AttachPanelToAnchor(OpponentNamePanel, Anchor_OpponentName20);
      // Unlike the other fixed panels, the two name panels get this small nonzero z rather than 0.
      // Both use the same value, and their anchors mirror each other at x +170 and -170.
      OpponentNamePanel.Position = new Vector3(OpponentNamePanel.Position.x, OpponentNamePanel.Position.y, 0.00260416660f);
      Anchor_OwnName21 = logicRoot.CreateAnchor("Anchor_OwnName21", UIAnchor.Side.Top, new Vector2(0.000F, +0.000F), new Vector2(-170.0f, (-24.0f)), null);
      OwnNamePanel = ownnamepanel;
      logicRoot.AttachPanelToAnchor(OwnNamePanel, Anchor_OwnName21);
      OwnNamePanel.Position = new Vector3(OwnNamePanel.Position.x, OwnNamePanel.Position.y, 0.00260416660f);
      Anchor_OwnShip22 = logicRoot.CreateAnchor("Anchor_OwnShip22", UIAnchor.Side.BottomLeft, new Vector2(0.000F, +0.000F), new Vector2(+0.000F, +0.000F), null);
      OwnShipPanel = ownshippanel;
      logicRoot.AttachPanelToAnchor(OwnShipPanel, Anchor_OwnShip22);
      OwnShipPanel.Position = new Vector3(OwnShipPanel.Position.x, OwnShipPanel.Position.y, 0.0f);
      Anchor_SettingsButton23 = logicRoot.CreateAnchor("Anchor_SettingsButton23", UIAnchor.Side.TopRight, new Vector2(0.000F, +0.000F), new Vector2(-40.0f, 0.0f), null);
      SettingsButtonPanel = settingsbuttonpanel;
      logicRoot.AttachPanelToAnchor(SettingsButtonPanel, Anchor_SettingsButton23);
      SettingsButtonPanel.Position = new Vector3(SettingsButtonPanel.Position.x, SettingsButtonPanel.Position.y, 0.0f);
      // Three skill button anchors on the bottom-right side. Only the second one carries the fixed
      // SkillButtonPanel; the first and third receive new button panels in the full constructor.
      Anchor_SkillButton_0124 = logicRoot.CreateAnchor("Anchor_SkillButton_0124", UIAnchor.Side.BottomRight, new Vector2(0.000F, +0.000F), new Vector2(-60.0f, 404.0f), null);
      Anchor_SkillButton_0225 = logicRoot.CreateAnchor("Anchor_SkillButton_0225", UIAnchor.Side.BottomRight, new Vector2(0.000F, +0.000F), new Vector2(-152.0f, 70.0f), null);
      SkillButtonPanel = skillbuttonpanel;
      logicRoot.AttachPanelToAnchor(SkillButtonPanel, Anchor_SkillButton_0225);
      SkillButtonPanel.Position = new Vector3(SkillButtonPanel.Position.x, SkillButtonPanel.Position.y, 0.0f);
      Anchor_SkillButton_0326 = logicRoot.CreateAnchor("Anchor_SkillButton_0326", UIAnchor.Side.BottomRight, new Vector2(0.000F, +0.000F), new Vector2(-85.0f, 160.0f), null);
      // Contracted and expanded description anchors come in pairs, one pair per skill slot.
      // SetupSkillPanel attaches a description to the contracted anchor and hands it the expanded
      // anchor as well.
      Anchor_SkillDescription_01_Contracted27 = logicRoot.CreateAnchor("Anchor_SkillDescription_01_Contracted27", UIAnchor.Side.BottomRight, new Vector2(0.000F, +0.000F), new Vector2(+0.000F, 610.0f), null);
      Anchor_SkillDescription_01_Expanded28 = logicRoot.CreateAnchor("Anchor_SkillDescription_01_Expanded28", UIAnchor.Side.BottomRight, new Vector2(0.000F, +0.000F), new Vector2(-399.0f, 570.0f), null);
      Anchor_SkillDescription_02_Contracted29 = logicRoot.CreateAnchor("Anchor_SkillDescription_02_Contracted29", UIAnchor.Side.BottomRight, new Vector2(0.000F, +0.000F), new Vector2(+0.000F, 284.0f), null);
      Anchor_SkillDescription_02_Expanded30 = logicRoot.CreateAnchor("Anchor_SkillDescription_02_Expanded30", UIAnchor.Side.BottomRight, new Vector2(0.000F, +0.000F), new Vector2(-502.0f, 240.0f), null);
      Anchor_SkillDescription_03_Contracted31 = logicRoot.CreateAnchor("Anchor_SkillDescription_03_Contracted31", UIAnchor.Side.BottomRight, new Vector2(0.000F, +0.000F), new Vector2(+0.000F, 374.0f), null);
      Anchor_SkillDescription_03_Expanded32 = logicRoot.CreateAnchor("Anchor_SkillDescription_03_Expanded32", UIAnchor.Side.BottomRight, new Vector2(0.000F, +0.000F), new Vector2(-434.0f, 330.0f), null);
      Anchor_SpawnPanel33 = logicRoot.CreateAnchor("Anchor_SpawnPanel33", UIAnchor.Side.Left, new Vector2(0.000F, +0.000F), new Vector2(+0.000F, -45.0f), null);
      SpawnPanel = spawnpanel;
      logicRoot.AttachPanelToAnchor(SpawnPanel, Anchor_SpawnPanel33);
      SpawnPanel.Position = new Vector3(SpawnPanel.Position.x, SpawnPanel.Position.y, 0.0f);
      // Anchors 34 to 41 are only created and listed in Anchors; no panel is attached to them in
      // this class.
      AngularTop34 = logicRoot.CreateAnchor("AngularTop34", UIAnchor.Side.TopRight, new Vector2(0.000F, +0.000F), new Vector2(+0.000F, +0.000F), null);
      BorderTop35 = logicRoot.CreateAnchor("BorderTop35", UIAnchor.Side.Top, new Vector2(0.000F, +0.000F), new Vector2(+0.000F, +0.000F), null);
      BackgroundShadow36 = logicRoot.CreateAnchor("BackgroundShadow36", UIAnchor.Side.Right, new Vector2(0.000F, +0.000F), new Vector2(6.0f, 0.0f), null);
      BorderRight37 = logicRoot.CreateAnchor("BorderRight37", UIAnchor.Side.Right, new Vector2(0.000F, +0.000F), new Vector2(+0.000F, +0.000F), null);
      AngularBottom38 = logicRoot.CreateAnchor("AngularBottom38", UIAnchor.Side.BottomRight, new Vector2(0.000F, +0.000F), new Vector2(+0.000F, +0.000F), null);
      BorderBottom39 = logicRoot.CreateAnchor("BorderBottom39", UIAnchor.Side.Bottom, new Vector2(0.000F, +0.000F), new Vector2(+0.000F, +0.000F), null);
      ShadowBottom40 = logicRoot.CreateAnchor("ShadowBottom40", UIAnchor.Side.Bottom, new Vector2(0.000F, +0.000F), new Vector2(+0.000F, +0.000F), null);
      ContentGroup41 = logicRoot.CreateAnchor("ContentGroup41", UIAnchor.Side.TopRight, new Vector2(0.000F, +0.000F), new Vector2(-150.0f, 20.0f), null);
      // Spell button anchors on the bottom-left side. They are not attached here but passed as one
      // array to OwnShipPanel.SetData, in the order 01, 02, 03.
      Anchor_SpellButton_0142 = logicRoot.CreateAnchor("Anchor_SpellButton_0142", UIAnchor.Side.BottomLeft, new Vector2(0.000F, +0.000F), new Vector2(154.0f, 56.0f), null);
      Anchor_SpellButton_0243 = logicRoot.CreateAnchor("Anchor_SpellButton_0243", UIAnchor.Side.BottomLeft, new Vector2(0.000F, +0.000F), new Vector2(120.0f, 155.0f), null);
      Anchor_SpellButton_0344 = logicRoot.CreateAnchor("Anchor_SpellButton_0344", UIAnchor.Side.BottomLeft, new Vector2(0.000F, +0.000F), new Vector2(54.0f, 234.0f), null);
      // Each contracted spell description sits at x -308, while its expanded partner has a
      // positive x. Only the contracted three are passed on, to OwnShipPanel.
      Anchor_SpellDescription_01_Contracted45 = logicRoot.CreateAnchor("Anchor_SpellDescription_01_Contracted45", UIAnchor.Side.BottomLeft, new Vector2(0.000F, +0.000F), new Vector2(-308.0f, 224.0f), null);
      Anchor_SpellDescription_01_Expanded46 = logicRoot.CreateAnchor("Anchor_SpellDescription_01_Expanded46", UIAnchor.Side.BottomLeft, new Vector2(0.000F, +0.000F), new Vector2(194.0f, 224.0f), null);
      Anchor_SpellDescription_02_Contracted47 = logicRoot.CreateAnchor("Anchor_SpellDescription_02_Contracted47", UIAnchor.Side.BottomLeft, new Vector2(0.000F, +0.000F), new Vector2(-308.0f, 324.0f), null);
      Anchor_SpellDescription_02_Expanded48 = logicRoot.CreateAnchor("Anchor_SpellDescription_02_Expanded48", UIAnchor.Side.BottomLeft, new Vector2(0.000F, +0.000F), new Vector2(158.0f, 324.0f), null);
      Anchor_SpellDescription_03_Contracted49 = logicRoot.CreateAnchor("Anchor_SpellDescription_03_Contracted49", UIAnchor.Side.BottomLeft, new Vector2(0.000F, +0.000F), new Vector2(-308.0f, 402.0f), null);
      Anchor_SpellDescription_03_Expanded50 = logicRoot.CreateAnchor("Anchor_SpellDescription_03_Expanded50", UIAnchor.Side.BottomLeft, new Vector2(0.000F, +0.000F), new Vector2(94.0f, 402.0f), null);
      Anchor_TurnTimer51 = logicRoot.CreateAnchor("Anchor_TurnTimer51", UIAnchor.Side.Top, new Vector2(0.000F, +0.000F), new Vector2(0.000F, 1.0f), null);
      TurnTimerPanel = turntimerpanel;
      logicRoot.AttachPanelToAnchor(TurnTimerPanel, Anchor_TurnTimer51);
      TurnTimerPanel.Position = new Vector3(TurnTimerPanel.Position.x, TurnTimerPanel.Position.y, 0.0f);
      Anchor_LoadoutContentInfo52 = logicRoot.CreateAnchor("Anchor_LoadoutContentInfo52", UIAnchor.Side.Right, new Vector2(0.000F, +0.000F), new Vector2(-146.0f, 67.0f), null);
      LoadoutContentInfoPanel = loadoutcontentinfopanel;
      logicRoot.AttachPanelToAnchor(LoadoutContentInfoPanel, Anchor_LoadoutContentInfo52);
      LoadoutContentInfoPanel.Position = new Vector3(LoadoutContentInfoPanel.Position.x, LoadoutContentInfoPanel.Position.y, 0.0f);
      // Last fixed panel. After it, the chained constructor returns to the full constructor, so
      // all fixed panels are attached before any SetData call.
      Anchor_SkipTutorialButton53 = logicRoot.CreateAnchor("Anchor_SkipTutorialButton53", UIAnchor.Side.TopRight, new Vector2(0.000F, +0.000F), new Vector2(+0.000F, -60.0f), null);
      CombatSkipTutorialButtonPanel = combatskiptutorialbuttonpanel;
      logicRoot.AttachPanelToAnchor(CombatSkipTutorialButtonPanel, Anchor_SkipTutorialButton53);
      CombatSkipTutorialButtonPanel.Position = new Vector3(CombatSkipTutorialButtonPanel.Position.x, CombatSkipTutorialButtonPanel.Position.y, 0.0f);
      InitializeLogic();
    }

    /// <summary>
    /// The in-match UI of one mission. The constructor above builds and places the fixed panels;
    /// here each gets its part of the mission view model: the ships their captain panels, every
    /// character its panel over its figure, the turn order its buttons, the shown character's three
    /// skills a button with a description each (the second button is the fixed skill button panel),
    /// the own ship its master spells. The disconnect notice follows the connection and the
    /// opponent's reconnects, floating texts of the mission show in the middle, and back input
    /// (or the settings button) leads to the surrender confirmation.
    /// </summary>
    public CombatUILogic(ILogicRoot logicRoot, ICombatUserInterfaceData data, IMissionViewModel missionViewModel, Interfaces.UserInterface.IMissionUserInterfaceManager missionUserInterfaceManager, IUIContext uiContext)
      : this(logicRoot)
    {
      // Reached only after the two chained constructors have run, so every fixed panel property is
      // already set and attached when SetData is called below.
      mLogicRoot = logicRoot;
      mMainCamera = data.MainCamera;
      mMissionViewModel = missionViewModel;
      mMissionUserInterfaceManager = missionUserInterfaceManager;
      mUiContext = uiContext;
      // A new flag per scene, false at start, shared by reference with the panels below. The skill
      // panels each get their own separate flag in SetupSkillPanel.
      mShowSkillDescriptions = new ObservableBool(false);
      mClientConnectionStateDispatcher = data.ClientConnectionStateDispatcher;
      mMissionReconnectDispatcher = data.ReconnectDispatcher;
      // Copied once; a later change on the dispatcher is not picked up by this scene.
      mReconnectTime = mClientConnectionStateDispatcher.ReconnectTimeInSeconds;
      // Built with a fresh settings view model. It is only hidden here, never disposed in this
      // class.
      mSettingsScene = new SettingsSceneLogic(logicRoot, SettingsSceneViewModel.CreateSettingsSceneViewModel(), uiContext);

      // The same visibility observable is handed to most panels, so they show and hide together
      // with the mission view.
      var isVisible = missionViewModel.IsVisible;
      var tutorialSystem = data.ReactiveTutorialSystem;
      ActiveCharacterPanel.SetData(missionViewModel, mShowSkillDescriptions, uiContext);
      CharacterSpawnPanel.SetData(missionViewModel.SpawnSelection, mShowSkillDescriptions, uiContext);
      // The chat button receives ToggleChatWindow and the channel promise, while the chat window
      // itself only gets its data once the promise resolves below.
      CombatChatButtonPanel.SetData(isVisible, ToggleChatWindow, data.ChannelPromise);
      // Runs when the channel promise resolves. Until then the chat window has no data, even
      // though it is already attached to its anchor.
      data.ChannelPromise.Then(channel => CombatChatWindowPanel.SetData(missionViewModel, AddPanel, Add3dAnchoredPanel, channel.Value, uiContext));
      HelpMessagePanel.SetData(isVisible, missionViewModel.HelpText, uiContext);
      SystemMessagePanel.SetData(isVisible, missionViewModel.HelpText, uiContext);
      OpponentNamePanel.SetData(isVisible, missionViewModel.EnemyPlayer);
      OwnNamePanel.SetData(isVisible, missionViewModel.OwnPlayer);
      // The own ship panel gets the three spell button anchors and the three contracted spell
      // description anchors in slot order, plus AddPanel and RemoveAndDisposePanel, so it can add
      // and remove spell panels itself.
      OwnShipPanel.SetData(missionViewModel.OwnShip, missionViewModel.SpawnSelection, isVisible, missionViewModel.IsOwnEntity, AddPanel,
        new[] { Anchor_SpellButton_0142, Anchor_SpellButton_0243, Anchor_SpellButton_0344 },
        new[] { Anchor_SpellDescription_01_Contracted45, Anchor_SpellDescription_02_Contracted47, Anchor_SpellDescription_03_Contracted49 },
        missionViewModel.TurnOrder, RemoveAndDisposePanel, uiContext);
      // The settings button opens the surrender dialog directly, bypassing the history entry,
      // which stays queued.
      SettingsButtonPanel.SetData(ShowSurrenderConfirmation, isVisible);
      TurnTimerPanel.SetData(missionViewModel.Timer, isVisible, missionViewModel.TurnOrder, missionViewModel.SpawnSelection, uiContext);
      LoadoutContentInfoPanel.SetData(missionViewModel, mShowSkillDescriptions, uiContext);
      CombatSkipTutorialButtonPanel.SetData(tutorialSystem, missionViewModel, logicRoot, uiContext);

      // The fixed skill button panel is already on the second anchor; the other two are new.
      Action<IUserInterfaceBase, IAnchorWrapper> attach = (panel, anchor) => { if (panel != SkillButtonPanel) AddPanel(panel, anchor); };
      // Normal skill: new description and button panels, both attached through the lambda. The
      // super skill reuses the fixed SkillButtonPanel, which the lambda skips because it is
      // already on anchor 0225, and the ultimate skill again gets new panels.
      SetupSkillPanel(missionViewModel, c => c.NormalSkill, attach, new DescriptionPanelLogic(null), new SkillButtonPanelLogic(), Anchor_SkillDescription_01_Contracted27, Anchor_SkillDescription_01_Expanded28, Anchor_SkillButton_0124, tutorialSystem);
      SetupSkillPanel(missionViewModel, c => c.SuperSkill, attach, new DescriptionPanelLogic(null), SkillButtonPanel, Anchor_SkillDescription_02_Contracted29, Anchor_SkillDescription_02_Expanded30, Anchor_SkillButton_0225, tutorialSystem);
      SetupSkillPanel(missionViewModel, c => c.UltimateSkill, attach, new DescriptionPanelLogic(null), new SkillButtonPanelLogic(), Anchor_SkillDescription_03_Contracted31, Anchor_SkillDescription_03_Expanded32, Anchor_SkillButton_0326, tutorialSystem);

      // One binding each for the own and the enemy ship. Every call of OnShipDisplayChanged
      // creates another captain panel.
      SetupShipDisplay(missionViewModel.OwnShip);
      SetupShipDisplay(missionViewModel.EnemyShip);
      // Character panels are created and removed per entry of the character collection through the
      // binding template.
      BindCharacterInfoPanels(missionViewModel.AllCharacters);
      // Turn-order buttons are built by CreateTurnOrderDisplay with the turn order view model and
      // a nested binding repository.
      mBindings.BindHierarchicalNotNull(missionViewModel.TurnOrder, CreateTurnOrderDisplay);
      // Runs once after all bindings above are registered, including those made in
      // SetupShipDisplay and BindCharacterInfoPanels.
      mBindings.Initialize();

      // From here on, events reach this scene. Dispose removes each of these registrations in
      // turn, so both lists must change together.
      MissionInstance.Messaging.Register<StartedSkillActivationMessage>(OnStartedSkill);
      mClientConnectionStateDispatcher.OnSoftDisconnected += OnSoftDisconnected;
      mClientConnectionStateDispatcher.OnReconnected += OnReconnected;
      missionViewModel.OnShowFloatingText += ShowFloatingText;
      mMissionReconnectDispatcher.OnPlayerReconnected += OnEnemyReconnected;
      mMissionReconnectDispatcher.OnPlayerTryingToReconnect += OnPlayerTryingToReconnect;
      // Queued last, so back input can open the surrender dialog only once the scene is fully set
      // up.
      QueueHideSettingsAndShowSurrenderConfirmationEntry();
    }

    /// <summary>
    /// Toggles on the window's current Visible state. The chat button calls this method, so one
    /// press shows and the next hides.
    /// </summary>
    private void ToggleChatWindow()
    {
      if (CombatChatWindowPanel.Visible)
        CombatChatWindowPanel.Hide();
      else
        CombatChatWindowPanel.Show();
    }

    /// <summary>
    /// The predicate always returns true, so the entry has no extra condition of its own. The field
    /// is overwritten with the new entry; the previous one is disposed in
    /// HideSettingsAndShowSurrenderConfirmation before the cancel path queues a new one.
    /// </summary>
    private void QueueHideSettingsAndShowSurrenderConfirmationEntry()
    {
      mHideSettingsAndShowSurrenderConfirmationEntry = mUiContext.UserInputHistory.CreateEntry(HideSettingsAndShowSurrenderConfirmation, () => true, "HideSettingsAndShowSurrenderConfirmation");
    }

    /// <summary>
    /// The opponent is back, so any disconnect notice is removed, whatever its title says.
    /// </summary>
    private void OnEnemyReconnected(object sender, PlayerReconnectedMissionEventArgs e)
    {
      DisposePlayerDisconnectedScene();
    }

    /// <summary>
    /// Clears any notice first, then shows a fresh one with the full mReconnectTime. A player id
    /// that is not the own player gets the opponent texts; the own id goes through
    /// OnSoftDisconnected and shows the own-player texts.
    /// </summary>
    private void OnPlayerTryingToReconnect(object sender, PlayerTryingToReconnectMissionEventArgs e)
    {
      DisposePlayerDisconnectedScene();

      if (!mMissionViewModel.IsOwnPlayer(e.PlayerId))
      {
        ShowPlayerDisconnectedScene(mReconnectTime, LocalizationManager.Instance.TranslateText("CombatUserInterface_OpponentDisconnectedTitle"),
          LocalizationManager.Instance.TranslateText("CombatUserInterface_OpponentDisconnectedMessage"));
      }
      else
      {
        OnSoftDisconnected(mReconnectTime);
      }
    }

    /// <summary>
    /// The reconnect time passed in plays no part here; reconnecting only removes the notice.
    /// </summary>
    private void OnReconnected(float newTime)
    {
      DisposePlayerDisconnectedScene();
    }

    /// <summary>
    /// Shows the own-player notice counting down from the time left reported by the dispatcher, for
    /// example 12.5 seconds, rather than from mReconnectTime.
    /// </summary>
    private void OnSoftDisconnected(float timeLeft)
    {
      ShowPlayerDisconnectedScene(timeLeft, LocalizationManager.Instance.TranslateText("CombatUserInterface_PlayerDisconnectedTitle"),
        LocalizationManager.Instance.TranslateText("CombatUserInterface_PlayerDisconnectedMessage"));
    }

    /// <summary>
    /// Disposing first keeps the rule of at most one notice. The new scene comes from the mission
    /// view model's factory and counts down timeLeft through the UI update dispatcher.
    /// </summary>
    private void ShowPlayerDisconnectedScene(float timeLeft, string title, string text)
    {
      DisposePlayerDisconnectedScene();

      mPlayerDisconnectedScene = mMissionViewModel.CreatePlayerDisconnectScene.Invoke();
      mPlayerDisconnectedScene.SetData(new PlayerDisconnectViewModel(mUiContext.UpdateDispatcher, timeLeft, title, text));
      mPlayerDisconnectedScene.Show();
    }
    
    /// <summary>
    /// A null field means nothing is shown. Setting it back to null after disposing makes repeated
    /// calls harmless; OnPlayerTryingToReconnect, for instance, calls this twice in a row.
    /// </summary>
    private void DisposePlayerDisconnectedScene()
    {
      if (mPlayerDisconnectedScene == null) return;
      
      mPlayerDisconnectedScene.Dispose();
      mPlayerDisconnectedScene = null;
    }

    /// <summary>
    /// Registers OnShipDisplayChanged against one ship observable. The binding lives in mBindings
    /// and is released with it in Dispose.
    /// </summary>
    private void SetupShipDisplay(IObservableValue<IShipViewModel> ship)
    {
      mBindings.BindHierarchicalNotNull(ship, OnShipDisplayChanged);
    }

    /// <summary>
    /// Creates a captain panel anchored to the ship's "anchor_body" object. It is shown before it
    /// gets its depth and data, and the panel stays tied to that object through Add3dAnchoredPanel.
    /// </summary>
    private void OnShipDisplayChanged(IShipViewModel ship, BindingRepository bindings)
    {
      var captainPanel = new CaptainPanelLogic();
      // The configured offset depends on IsOwn, so the own ship and the opponent's ship place
      // their captain panels differently.
      Add3dAnchoredPanel(captainPanel, ship.GetAnchor("anchor_body").gameObject, ship.IsOwn ? mUiContext.Config.OwnCaptainPanelOffset : mUiContext.Config.OpponentCaptainPanelOffset);
      captainPanel.Show();
      // Each captain panel takes the next ship depth offset: the first ship shown gets 0, the
      // second 1.
      captainPanel.AdjustDepth(mShipPanelDepthOffset++);
      captainPanel.SetData(ship, mMissionViewModel.IsVisible, mUiContext);
    }

    /// <summary>
    /// Disposing the entry first stops it from firing again while the dialog is open. Only the
    /// cancel path queues a new one, so after OK no new entry exists.
    /// </summary>
    private void HideSettingsAndShowSurrenderConfirmation()
    {
      mHideSettingsAndShowSurrenderConfirmationEntry.Dispose();
      // Hides the settings scene without disposing it, so it is not left over the dialog.
      mSettingsScene.HideWithoutDispose();

      ShowSurrenderConfirmation();
    }

    /// <summary>
    /// Guard: returns while a dialog exists. The title, text and button labels are translated at
    /// the moment the dialog opens.
    /// </summary>
    private void ShowSurrenderConfirmation()
    {
      if (mConfirmationDialog != null) return;
      
      var viewModel = new OkCancelDialogViewModel(Translate("SurrenderDialogue_Title"), Translate("SurrenderDialogue_Text"), Translate("SurrenderDialogue_Yes"), Translate("SurrenderDialogue_No"), OnOkButtonClicked, OnCancelButtonClicked);

      mConfirmationDialog = new OkCancelDialogSceneLogic(mLogicRoot);
      // Close callback given to the dialog: it disposes the dialog and clears the field, so the
      // next call to ShowSurrenderConfirmation can open a new one.
      mConfirmationDialog.SetData(viewModel, () =>
      {
        mConfirmationDialog.Dispose();
        mConfirmationDialog = null;
      }, mUiContext);
      mConfirmationDialog.Show();
    }

    /// <summary>
    /// Looks each term up in the shared LocalizationManager instance.
    /// </summary>
    private static string Translate(string term)
    {
      return LocalizationManager.Instance.TranslateText(term);
    }

    /// <summary>
    /// Hides and disposes the dialog if there is one, then queues a new history entry, so back
    /// input can open the surrender confirmation again.
    /// </summary>
    private void OnCancelButtonClicked()
    {
      if (mConfirmationDialog != null)
      {
        mConfirmationDialog.Hide();
        mConfirmationDialog.Dispose();
      }
      QueueHideSettingsAndShowSurrenderConfirmationEntry();
    }

    /// <summary>
    /// Closes the dialog, then sends the surrender message through the mission messaging.
    /// </summary>
    private void OnOkButtonClicked()
    {
      mConfirmationDialog.Hide();
      mConfirmationDialog.Dispose();
    
      MissionInstance.Messaging.SendMessage(new SurrenderMissionMessage());
    }

    /// <summary>
    /// Only skills started by an own entity reset the shared description flag; skills started by
    /// the enemy leave it unchanged.
    /// </summary>
    private void OnStartedSkill(StartedSkillActivationMessage message)
    {
      if (mMissionViewModel.IsOwnEntity(message.SourceEntity))
        mShowSkillDescriptions.Value = false;
    }
    
    /// <summary>
    /// Binds the character collection with CreateCharacterPanel as the create callback and
    /// RemoveAndDisposePanel as the remove callback. An empty anchor array is passed because each
    /// character panel gets its own 3D anchor.
    /// </summary>
    private void BindCharacterInfoPanels(IObservableCollection<ICharacterViewModel> allCharacters)
    {
      mBindings.Template(
        allCharacters,
        CreateCharacterPanel,
        RemoveAndDisposePanel,
        new IAnchorWrapper[0]);
    }

    /// <summary>
    /// Mission-wide floating texts always use the default style and selector 0, and are placed at
    /// the center message anchor.
    /// </summary>
    private void ShowFloatingText(object sender, OnFloatingTextEventArgs onFloatingTextEventArgs)
    {
      SpawnFloatingText(new FloatingTextData { Text = onFloatingTextEventArgs.Message }, Anchor_Messages19, 0);
    }

    /// <summary>
    /// Placement comes from the character's current game object plus the configured offset, not
    /// from the anchor argument the template supplies. Each character panel takes the next
    /// character depth offset, starting at 0.
    /// </summary>
    private IUserInterfaceBase CreateCharacterPanel(ICharacterViewModel character, IAnchorWrapper anchorWrapper)
    {
      var panel = new CharacterPanelLogic();

      Add3dAnchoredPanel(panel, character.GameObject.Value, mUiContext.Config.CharacterInfoOffset);
      panel.AdjustDepth(mCharacterPanelDepthOffset++);
      // The panel gets the character, the active character observable and the shared visibility
      // observable.
      panel.SetData(character, mMissionViewModel.CharacterSelection.ActiveCharacter, mMissionViewModel.IsVisible, mUiContext);

      return panel;
    }

    /// <summary>
    /// Wires one skill slot: the description and button panels share a new showDescription flag, so
    /// the button can expand or contract its own description without touching the other slots or
    /// mShowSkillDescriptions.
    /// </summary>
    private void SetupSkillPanel(IMissionViewModel viewModel,
      Func<ICharacterViewModel, ISkillViewModel> skillGetter,
      Action<IUserInterfaceBase, IAnchorWrapper> attachToAnchor,
      IDescriptionPanel descriptionPanel,
      ISkillButtonPanel buttonPanel,
      IAnchorWrapper anchorDescriptionContracted,
      IAnchorWrapper anchorDescriptionExpanded,
      IAnchorWrapper anchorButtonContracted,
      IReactiveTutorialSystem reactiveTutorialSystem)
    {
      var showDescription = new ObservableBool();

      // The description starts on the contracted anchor and is given the expanded anchor in
      // SetData.
      attachToAnchor(descriptionPanel, anchorDescriptionContracted);
      descriptionPanel.SetData(viewModel, skillGetter, anchorDescriptionExpanded, showDescription, mUiContext);

      // The button then takes the next skill depth offset. Over the three calls in the
      // constructor, the normal, super and ultimate buttons get 0, 1 and 2.
      attachToAnchor(buttonPanel, anchorButtonContracted);
      buttonPanel.AdjustDepth(mSkillPanelDepthOffset++);
      // Skill data comes from the shown character, while the active character and spawn selection
      // are passed separately.
      buttonPanel.SetData(viewModel.CharacterSelection.ShownCharacter, viewModel.CharacterSelection.ActiveCharacter, skillGetter, viewModel.SpawnSelection, showDescription, reactiveTutorialSystem, viewModel.IsVisible, mUiContext);
    }

    /// <summary>
    /// Builds one order button per turn-order slot, mapped to the six bottom anchors by index. At
    /// most six slots are expected: a seventh slot would index past the anchors array and throw
    /// IndexOutOfRangeException.
    /// </summary>
    private void CreateTurnOrderDisplay(ITurnOrderViewModel viewModel, BindingRepository bindingRepository)
    {
      var anchors = new[]
      {
        Anchor_CharacterOrder_013,
        Anchor_CharacterOrder_024,
        Anchor_CharacterOrder_035,
        Anchor_CharacterOrder_046,
        Anchor_CharacterOrder_057,
        Anchor_CharacterOrder_068
      };
      for (var i = 0; i < viewModel.Slots.Length; i++)
      {
        var anchor = anchors[i];
        var slot = viewModel.Slots[i];
        var panel = new OrderButtonPanelLogic();
        AddPanel(panel, anchor);
        // Turn-order depths keep counting across rebuilds: a second call with six slots continues
        // at 6.
        panel.AdjustDepth(mTurnOrderPanelDepthOffset++);
        // Each button gets its slot, the shared visibility observable and the shared skill
        // description flag.
        panel.SetData(slot, mMissionViewModel.IsVisible, mShowSkillDescriptions, mUiContext);
      }
    }

    /// <summary>
    /// Creates an anchor that follows a 3D game object through the main camera, with a world-space
    /// offset and the configured z offset for scene anchors, then attaches the panel through
    /// AddPanel.
    /// </summary>
    private void Add3dAnchoredPanel(IUserInterfaceBase panel, GameObject anchor, Vector3 worldOffset)
    {
      var uiAnchor = mLogicRoot.CreateGameObjectAnchor(anchor, mMainCamera.Camera.Camera, worldOffset, mUiContext.Config.SceneAnchorZOffset);
      AddPanel(panel, uiAnchor);
    }

    private void InitializeLogic()
    {
    }

    /// <summary>
    /// Undoes in turn what the full constructor set up: it removes the disconnect notice,
    /// unregisters the message handler and every event subscription, then disposes the bindings and
    /// the mission view model.
    /// </summary>
    public override void Dispose()
    {
      DisposePlayerDisconnectedScene();
      
      MissionInstance.Messaging.Unregister<StartedSkillActivationMessage>(OnStartedSkill);

      mClientConnectionStateDispatcher.OnSoftDisconnected -= OnSoftDisconnected;
      mClientConnectionStateDispatcher.OnReconnected -= OnReconnected;

      mMissionViewModel.OnShowFloatingText -= ShowFloatingText;

      mMissionReconnectDispatcher.OnPlayerReconnected -= OnEnemyReconnected;
      mMissionReconnectDispatcher.OnPlayerTryingToReconnect -= OnPlayerTryingToReconnect;

      mBindings.Dispose();
      mMissionViewModel.Dispose();
      
      // Clears the whole user input history, not only this scene's entry, so other queued entries
      // are dropped as well.
      mUiContext.UserInputHistory.Clear();

      // The base scene is disposed last, after every callback into this class has been detached.
      base.Dispose();
    }

    /// <summary>
    /// Converts the remaining fraction of the turn into used milliseconds: with RelativeTimeLeft
    /// 0.25 and a 30-second turn this gives (1 - 0.25) * 30 * 1000 = 22500. The int cast truncates
    /// the fraction, and a RelativeTimeLeft above 1 would give a negative value.
    /// </summary>
    public int GetUsedTurnTimeInMilliseconds()
    {
      var timer = mMissionViewModel.Timer;
      var timeUsedInMillis = (int)((1.0f - timer.RelativeTimeLeft.Value) * timer.TurnTimeInSeconds * 1000.0f);
      return timeUsedInMillis;
    }

    /// <summary>
    /// Anchors the text on data.Origin with no world offset and a z offset of 0, unlike the
    /// configured offsets used for character and captain panels.
    /// </summary>
    public void Spawn(FloatingTextData data, int floatingTextSelector)
    {
      var uiAnchor = mLogicRoot.CreateGameObjectAnchor(data.Origin, mMainCamera.Camera.Camera, Vector3.zero, 0f);
      SpawnFloatingText(data, uiAnchor, floatingTextSelector);
    }

    /// <summary>
    /// Each floating text gets a new panel. OnHidden is subscribed before SetData and Show, so the
    /// panel is removed and disposed as soon as it hides.
    /// </summary>
    private void SpawnFloatingText(FloatingTextData data, IAnchorWrapper anchor, int floatingTextSelector)
    {
      var panel = new FloatingTextPanelLogic();
      AddPanel(panel, anchor);
      panel.OnHidden += () =>
      {
        RemoveAndDisposePanel(panel);
      };

      // The selector is passed to the panel unchanged. Mission-wide texts use 0, while Spawn
      // forwards the caller's selector.
      panel.SetData(data, floatingTextSelector, mUiContext);
      panel.Show();
    }
  }
}
