using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.Mission.Player;
using RENSAREN.Client.Interfaces.Tutorial;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.PlayerDisconnectScene;
using RENSAREN.Client.Interfaces.ViewModels;
using RENSAREN.Client.Interfaces.ViewModels.CombatUi;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
using RENSAREN.Client.Interfaces.Visualization.Agents;
using RENSAREN.Client.Mission;
using RENSAREN.Client.UserInterface.Observables;
using RENSAREN.Client.Visualization.Messages;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;
using IScene = RENSAREN.Client.Interfaces.Visualization.IScene;

namespace RENSAREN.Client.UserInterface.ViewModels.CombatUI
{
    /// <summary>
    /// Root view model of the combat UI of one online mission. It joins the nested models from the
    /// scene and the combat UI data: a ship per spawned core, a character per spawned agent (removed
    /// again on despawn), the turn order once the turn slots exist, the spawn selection while the
    /// player places a character. Ownership is decided by the local player's id, the one player
    /// info that is no opponent.
    /// </summary>
    public class MissionViewModel : IMissionViewModel
    {
        private readonly IScene mScene;
        private readonly IVisualEntityManager mEntityManager;
        private readonly IReactiveTutorialSystem mTutorialSystem;
        private readonly ulong mOwnPlayerId;

        private readonly Dictionary<IVisualEntity, ICharacterViewModel> mCharacterLookup = new Dictionary<IVisualEntity, ICharacterViewModel>();
        private readonly ObservableCollection<ICharacterViewModel> mAllCharacters = new ObservableCollection<ICharacterViewModel>(new List<ICharacterViewModel>());
        private readonly ObservableVariable<IShipViewModel> mOwnShip = new ObservableVariable<IShipViewModel>();
        private readonly ObservableVariable<IShipViewModel> mEnemyShip = new ObservableVariable<IShipViewModel>();
        private readonly ObservableVariable<ITurnOrderViewModel> mTurnOrder = new ObservableVariable<ITurnOrderViewModel>();
        private readonly ObservableVariable<ISpawnSelectionViewModel> mSpawnSelection = new ObservableVariable<ISpawnSelectionViewModel>();
        /// <summary>
        /// Hidden until the mission intro is over.
        /// </summary>
        private readonly ObservableBool mIsVisible = new ObservableBool(false);
        /// <summary>
        /// The skill the selection is in, shared by every skill view model; null in the default
        /// skill.
        /// </summary>
        private readonly ObservableRuntimeSkillData mSelectedSkill = new ObservableRuntimeSkillData(null);

        private readonly CharacterSelectionViewModel mCharacterSelection;
        private readonly HelpTextViewModel mHelpText;
        private readonly TimerViewModel mTimer;
        private ITurnSlots mTurnSlots;
        private bool mDisposed;

        public MissionViewModel(IScene scene, ICombatUserInterfaceData data, IReactiveTutorialSystem tutorialSystem, Func<IPlayerDisconnectScene> createPlayerDisconnectScene)
        {
            mScene = scene;
            mEntityManager = scene.VisualEntityManager;
            mTutorialSystem = tutorialSystem;
            CreatePlayerDisconnectScene = createPlayerDisconnectScene;
            ChatViewModel = data.ChatViewModel;
            ChannelPromise = data.ChannelPromise;
            MatchType = data.MatchType;

            // First() throws without an own or an opposing player; every match has both.
            IClientPlayerInfo ownPlayer = data.PlayerInfos.First(p => !p.IsOpponent);
            mOwnPlayerId = ownPlayer.ID;
            OwnPlayer = new CombatPlayerViewModel(ownPlayer);
            EnemyPlayer = new CombatPlayerViewModel(data.PlayerInfos.First(p => p.IsOpponent));

            mCharacterSelection = new CharacterSelectionViewModel(scene, mCharacterLookup);
            // The help text follows the turn order, so it takes the observable before it is set.
            mHelpText = new HelpTextViewModel(mTurnOrder);
            mTimer = new TimerViewModel(scene, data.TurnTimeInSeconds, mHelpText);

            // Entities already in the scene are taken over as if they had just spawned.
            foreach (var entity in mEntityManager.ToList())
                AddEntity(entity);
            if (mEntityManager.TurnSlots != null)
                CreateTurnOrder();

            mEntityManager.OnTurnSlotsInitialized += OnTurnSlotsInitialized;
            mEntityManager.OnCoreSpawned += OnCoreSpawned;
            mEntityManager.OnCharacterSpawned += OnCharacterSpawned;
            mEntityManager.OnEntityDespawned += OnEntityDespawned;
            scene.Selection.OnShowFloatingText += OnSelectionShowFloatingText;

            MissionInstance.Messaging.Register<EnterSpawnInfoSelectionMessage>(OnEnterSpawnInfoSelection);
            MissionInstance.Messaging.Register<LeaveSpawnInfoSelectionMessage>(OnLeaveSpawnInfoSelection);
            MissionInstance.Messaging.Register<EnterStandardSkillMessage>(OnEnterStandardSkill);
            MissionInstance.Messaging.Register<EnterStandardSkillNoAgentMessage>(OnEnterStandardSkillNoAgent);
            MissionInstance.Messaging.Register<EnterAreaOfEffectSkillMessage>(OnEnterAreaOfEffectSkill);
            MissionInstance.Messaging.Register<MissionIntroFinishedMessage>(OnMissionIntroFinished);
            MissionInstance.Messaging.Register<ChangeCombatUserinterfaceVisibility>(OnChangeVisibility);
        }

        #region IMissionViewModel

        public IObservableValue<IShipViewModel> OwnShip { get { return mOwnShip; } }
        public IObservableValue<IShipViewModel> EnemyShip { get { return mEnemyShip; } }
        public ICharacterSelectionViewModel CharacterSelection { get { return mCharacterSelection; } }
        public IObservableCollection<ICharacterViewModel> AllCharacters { get { return mAllCharacters; } }
        public ITimerViewModel Timer { get { return mTimer; } }
        public IObservableValue<ITurnOrderViewModel> TurnOrder { get { return mTurnOrder; } }
        public IObservableValue<ISpawnSelectionViewModel> SpawnSelection { get { return mSpawnSelection; } }
        public IObservableValue<bool> IsVisible { get { return mIsVisible; } }
        public IHelpTextViewModel HelpText { get { return mHelpText; } }

        public ICombatPlayerViewModel OwnPlayer { get; private set; }
        public ICombatPlayerViewModel EnemyPlayer { get; private set; }

        public IChatViewModel ChatViewModel { get; private set; }
        public IPromise<IChatChannelViewModel> ChannelPromise { get; private set; }
        public MatchType MatchType { get; private set; }

        public Func<IPlayerDisconnectScene> CreatePlayerDisconnectScene { get; set; }

        /// <summary>
        /// The scripted match is the tutorial.
        /// </summary>
        public bool IsTutorialMission { get { return MatchType == MatchType.Scripted; } }

        public event Action OnTurnChanged;
        public event EventHandler<OnFloatingTextEventArgs> OnShowFloatingText;

        public bool IsOwnEntity(IVisualEntity entity)
        {
            return IsOwnPlayer(entity.PlayerID);
        }

        public bool IsOwnPlayer(ulong playerId)
        {
            return playerId == mOwnPlayerId;
        }

        #endregion

        #region Entities

        private void OnCoreSpawned(object sender, CoreSpawnedEventArgs e)
        {
            AddEntity(e.Core);
        }

        private void OnCharacterSpawned(object sender, AgentSpawnedEventArgs e)
        {
            AddEntity(e.Agent);
        }

        private void AddEntity(IVisualEntity entity)
        {
            var core = entity as IVisualCore;
            if (core != null)
            {
                // One core per player: a core of the same side replaces the ship shown before.
                var isOwn = IsOwnEntity(core);
                var ship = isOwn ? mOwnShip : mEnemyShip;
                if (ship.Value != null) ship.Value.Dispose();
                ship.Value = new ShipViewModel(core, mTutorialSystem, SelectSkill, isOwn, mEntityManager, mSelectedSkill);
                return;
            }

            var agent = entity as IVisualAgent;
            if (agent == null || mCharacterLookup.ContainsKey(agent)) return;

            // The lookup entry comes first: the selection and the turn order look characters up
            // by their entity.
            var character = new CharacterViewModel(agent, mTutorialSystem, SelectSkill, mEntityManager, mCharacterSelection, IsOwnEntity(agent), mSelectedSkill);
            mCharacterLookup.Add(agent, character);
            mAllCharacters.Add(character);
        }

        /// <summary>
        /// A despawned character leaves the collection, so its panel goes with it. A core's
        /// despawn leaves its ship shown: the match ends with it.
        /// </summary>
        private void OnEntityDespawned(object sender, VisualEntityDespawnedEventArgs e)
        {
            ICharacterViewModel character;
            if (!mCharacterLookup.TryGetValue(e.Entity, out character)) return;

            mCharacterLookup.Remove(e.Entity);
            mAllCharacters.Remove(character);
            character.Dispose();
        }

        #endregion

        #region Turns

        private void OnTurnSlotsInitialized(object sender, EventArgs e)
        {
            CreateTurnOrder();
        }

        /// <summary>
        /// Builds the turn order for the entity manager's current turn slots; slots set up again
        /// replace the former turn order.
        /// </summary>
        private void CreateTurnOrder()
        {
            if (mTurnSlots != null)
                mTurnSlots.OnTurnChanged -= OnTurnSlotsTurnChanged;
            mTurnSlots = mEntityManager.TurnSlots;
            mTurnSlots.OnTurnChanged += OnTurnSlotsTurnChanged;

            var formerTurnOrder = mTurnOrder.Value;
            mTurnOrder.Value = new TurnOrderViewModel(mEntityManager, mCharacterLookup, IsOwnPlayer);
            if (formerTurnOrder != null) formerTurnOrder.Dispose();
        }

        private void OnTurnSlotsTurnChanged(object sender, EventArgs e)
        {
            if (OnTurnChanged != null)
                OnTurnChanged();
        }

        #endregion

        #region Skills

        /// <summary>
        /// Handed to every skill view model as its toggle: a skill selects itself, a second toggle
        /// of the selected skill goes back to the default skill. The selection's messages then set
        /// the shared selected skill.
        /// </summary>
        private void SelectSkill(RuntimeSkillData runtimeSkill, ISkillData skillData)
        {
            if (mSelectedSkill.Value == runtimeSkill)
            {
                mScene.Selection.SelectDefaultSkill();
                mHelpText.SetSkill(null);
            }
            else
            {
                mScene.Selection.SelectSkill(runtimeSkill);
                mHelpText.SetSkill(skillData);
            }
        }

        private void OnEnterStandardSkill(EnterStandardSkillMessage message)
        {
            mSelectedSkill.Value = null;
        }

        private void OnEnterStandardSkillNoAgent(EnterStandardSkillNoAgentMessage message)
        {
            mSelectedSkill.Value = message.Skill;
        }

        private void OnEnterAreaOfEffectSkill(EnterAreaOfEffectSkillMessage message)
        {
            mSelectedSkill.Value = message.Skill;
        }

        #endregion

        #region Spawn Selection

        private void OnEnterSpawnInfoSelection(EnterSpawnInfoSelectionMessage message)
        {
            CloseSpawnSelection();
            mSpawnSelection.Value = new SpawnSelectionViewModel(message.SpawnCandidates, message.SelectedCandidate, mCharacterSelection, mScene.Selection);
        }

        private void OnLeaveSpawnInfoSelection(LeaveSpawnInfoSelectionMessage message)
        {
            CloseSpawnSelection();
        }

        /// <summary>
        /// The spawn selection shows its chosen candidate as override of the shown character;
        /// closing it gives the view back to the active character.
        /// </summary>
        private void CloseSpawnSelection()
        {
            var spawnSelection = mSpawnSelection.Value;
            if (spawnSelection == null) return;

            mSpawnSelection.Value = null;
            foreach (var candidate in spawnSelection.Candidates)
                mCharacterSelection.RemoveShownCharacterOverride(candidate.Value.Character);
            spawnSelection.Dispose();
        }

        #endregion

        #region Visibility and Floating Texts

        private void OnMissionIntroFinished(MissionIntroFinishedMessage message)
        {
            mIsVisible.Value = true;
        }

        private void OnChangeVisibility(ChangeCombatUserinterfaceVisibility message)
        {
            mIsVisible.Value = message.State;
        }

        private void OnSelectionShowFloatingText(object sender, OnFloatingTextEventArgs e)
        {
            if (OnShowFloatingText != null)
                OnShowFloatingText(this, e);
        }

        #endregion

        /// <summary>
        /// Unhooks from the scene and the messaging and releases every nested model. Both the
        /// combat UI and its chat window dispose this model, so a second call does nothing.
        /// </summary>
        public void Dispose()
        {
            if (mDisposed) return;
            mDisposed = true;

            MissionInstance.Messaging.Unregister<EnterSpawnInfoSelectionMessage>(OnEnterSpawnInfoSelection);
            MissionInstance.Messaging.Unregister<LeaveSpawnInfoSelectionMessage>(OnLeaveSpawnInfoSelection);
            MissionInstance.Messaging.Unregister<EnterStandardSkillMessage>(OnEnterStandardSkill);
            MissionInstance.Messaging.Unregister<EnterStandardSkillNoAgentMessage>(OnEnterStandardSkillNoAgent);
            MissionInstance.Messaging.Unregister<EnterAreaOfEffectSkillMessage>(OnEnterAreaOfEffectSkill);
            MissionInstance.Messaging.Unregister<MissionIntroFinishedMessage>(OnMissionIntroFinished);
            MissionInstance.Messaging.Unregister<ChangeCombatUserinterfaceVisibility>(OnChangeVisibility);

            mScene.Selection.OnShowFloatingText -= OnSelectionShowFloatingText;
            mEntityManager.OnTurnSlotsInitialized -= OnTurnSlotsInitialized;
            mEntityManager.OnCoreSpawned -= OnCoreSpawned;
            mEntityManager.OnCharacterSpawned -= OnCharacterSpawned;
            mEntityManager.OnEntityDespawned -= OnEntityDespawned;

            if (mTurnSlots != null)
                mTurnSlots.OnTurnChanged -= OnTurnSlotsTurnChanged;

            // The nested models are released, not taken out of the observables: the panels still
            // bound to them go with the combat UI.
            mTimer.Dispose();
            mHelpText.Dispose();
            if (mSpawnSelection.Value != null) mSpawnSelection.Value.Dispose();
            if (mTurnOrder.Value != null) mTurnOrder.Value.Dispose();
            if (mOwnShip.Value != null) mOwnShip.Value.Dispose();
            if (mEnemyShip.Value != null) mEnemyShip.Value.Dispose();
            foreach (var character in mCharacterLookup.Values)
                character.Dispose();
            mCharacterSelection.Dispose();
        }
    }
}
