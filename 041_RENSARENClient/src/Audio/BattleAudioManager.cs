/*
 * Forwards audio calls to an IAudioEngine and derives a global level parameter from the awareness
 * of AI characters. Spawn events record each AI character's team and awareness state, while other
 * characters add the teams hostile to them. Awareness deactivation, reactivation and state-change
 * events update the stored state, and these handlers recompute the level through UpdateLevelState.
 * Separately, the active entity's health and rage drive global parameters. Its
 * ActiveAudioParametersComponent values, and those of its selected item, are reapplied when the
 * active entity, its selected item or the busy flag changes. Dispose unhooks the constructor
 * subscriptions and disposes the bindings.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Audio;
using Dalvevio.Audio.Parameters;
using Dalvevio.Core.Compatibility;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Inventory;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Audio;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld;
using static Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.AudioParameters;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Selection;
using RENSAREN.Client.Visualization;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.Client.Visualization.Items;
using RENSAREN.Core.Compatibility.Logging;
using RENSAREN.UnityCommons.Audio;
using UnityEngine;

namespace RENSAREN.Client.Audio
{
    public class BattleAudioManager : IBattleAudioManager,
        IEventListener<StateChangeEvent>,
        IEventListener<EntitySpawnVisualizationEvent>,
        IEventListener<ComponentDeactivatedEvent<AwarenessStateComponent>>,
        IEventListener<ComponentReactivatedEvent<AwarenessStateComponent>>,
        IEventListener<SelectedItemChangedEvent>,
        IEventListener<BattlePacifiedEvent>
    {
        /// <summary>
        /// Per-entity record read by UpdateLevelState. Team is fixed at spawn, while CurrentState
        /// is overwritten by the awareness events, with 0 standing for no current state.
        /// </summary>
        private class AwarenessStateInfo
        {
            public readonly int Team;
            public int CurrentState;

            public AwarenessStateInfo(int team, int initialState)
            {
                Team = team;
                CurrentState = initialState;
            }
        }

        private readonly IAudioEngine mAudioEngine;
        private readonly IActiveEntity mActiveEntity;
        /// <summary>
        /// Observable busy flag; only a change to false causes work here.
        /// </summary>
        private readonly IObservableValue<bool> mIsBusy;
        private readonly IGameworldInstance mGameworldInstance;
        private readonly IEquipmentSystem mEquipmentSystem;
        private readonly TeamInfoComponent mTeamInfoComponent;
        private readonly IVisualEntityRegistry mVisualEntityRegistry;
        private readonly IBattleObjectivesSystem mBattleObjectivesSystem;

        /// <summary>
        /// Holds the active entity's health and rage bindings; it is cleared on every active-entity
        /// change and disposed with the manager.
        /// </summary>
        private readonly BindingRepository mBindings = new BindingRepository();
        /// <summary>
        /// Teams hostile to any non-AI entity spawned so far; entries are only added, never
        /// removed, and a HashSet stores repeated teams once.
        /// </summary>
        private readonly HashSet<int> mHostileTeams = new HashSet<int>();
        /// <summary>
        /// AI-controlled entities that had an AwarenessStateComponent at spawn; entities never
        /// leave this map, and awareness events for entities not in it are ignored.
        /// </summary>
        private readonly Dictionary<Entity, AwarenessStateInfo> mAwarenessStates = new Dictionary<Entity, AwarenessStateInfo>();

        /// <summary>
        /// Last level handed to the engine; it is null until the first UpdateLevelState, so that
        /// first call always publishes.
        /// </summary>
        private LevelState? mCurrentLevelstate;

        public BattleAudioManager([NotNull] IAudioEngine audioEngine, [NotNull] IActiveEntity activeEntity, [NotNull] IObservableValue<bool> isBusy,
            [NotNull] IGameworldInstance gameworldInstance, [NotNull] TeamInfoComponent teamInfoComponent, [NotNull] IVisualEntityRegistry visualEntityRegistry)
        {
            mAudioEngine = audioEngine;
            mActiveEntity = activeEntity;
            mIsBusy = isBusy;
            mGameworldInstance = gameworldInstance;
            mEquipmentSystem = gameworldInstance.MetaSystemsContext.EquipmentSystem;
            mTeamInfoComponent = teamInfoComponent;
            mVisualEntityRegistry = visualEntityRegistry;
            mBattleObjectivesSystem = gameworldInstance.Get<IBattleObjectivesSystem>();

            // These two handlers are the ones Dispose removes.
            mActiveEntity.OnActiveEntityChanged += OnActiveEntityChanged;
            mIsBusy.ValueChanged += OnIsBusyChanged;
        }

        public void Dispose()
        {
            mIsBusy.ValueChanged -= OnIsBusyChanged;
            mActiveEntity.OnActiveEntityChanged -= OnActiveEntityChanged;
            mBindings.Dispose();
        }

        /// <summary>
        /// This Trigger and the SetGameobject, Load, Unload, Push, Pop and TransferParameters
        /// members that follow only forward to the engine; Load starts an asynchronous load.
        /// </summary>
        public void Trigger(AudioGlobalEvent audioGlobalEvent)
        {
            mAudioEngine.Trigger(audioGlobalEvent);
        }

        public void Trigger(GameObject target, AudioGameobjectEvent audioGameobjectEvent)
        {
            mAudioEngine.Trigger(target, audioGameobjectEvent);
        }

        public void Trigger(GameObject target, AudioGameobjectEvent audioGameobjectEvent, Action callback)
        {
            mAudioEngine.Trigger(target, audioGameobjectEvent, callback);
        }

        public void SetGameobject<T>(GameObject gameObject, AudioGameobjectParameter<T> parameter, T value)
        {
            mAudioEngine.SetGameobject(gameObject, parameter, value);
        }

        public void SetGameobject(GameObject gameObject, AudioParameterList parameters)
        {
            mAudioEngine.SetGameobject(gameObject, parameters);
        }

        public void RegisterAsAudioObject(GameObject go)
        {
            mAudioEngine.RegisterAsAudioObject(go);
        }

        public void SetGlobal(AudioGlobalParameterFloat parameter, float value)
        {
            mAudioEngine.SetGlobal(parameter, value);
        }

        public void Load(string audioPackage)
        {
            mAudioEngine.LoadAsync(audioPackage);
        }

        public void Unload(string audioPackage)
        {
            mAudioEngine.Unload(audioPackage);
        }

        public void Push<T>(AudioGlobalParameter<T> parameter, T value)
        {
            mAudioEngine.Push(parameter, value);
        }

        public void Pop<T>(AudioGlobalParameter<T> parameter)
        {
            mAudioEngine.Pop(parameter);
        }

        /// <summary>
        /// Copies the values of parameters specified by <paramref name="parameters" /> from <paramref name="source" />
        /// to <paramref name="target" />.
        /// </summary>
        public void TransferParameters(GameObject source, GameObject target, params AnAudioGameobjectParameter[] parameters)
        {
            mAudioEngine.TransferParameters(source, target, parameters);
        }

        /// <summary>
        /// Pacification only affects the peace fallback, so the level is recomputed with unchanged
        /// awareness data.
        /// </summary>
        public void On(BattlePacifiedEvent eventData)
        {
            UpdateLevelState();
        }

        public void On(ComponentDeactivatedEvent<AwarenessStateComponent> eventData)
        {
            AwarenessStateInfo info;
            if (mAwarenessStates.TryGetValue(eventData.Entity, out info))
            {
                // A deactivated awareness component counts as state 0, which UpdateLevelState
                // treats like unaware.
                info.CurrentState = 0;
                UpdateLevelState();
            }
        }

        public void On(ComponentReactivatedEvent<AwarenessStateComponent> eventData)
        {
            AwarenessStateInfo info;
            if (mAwarenessStates.TryGetValue(eventData.Entity, out info))
            {
                // The state is read back from the component, and a null state maps to 0.
                info.CurrentState = eventData.Component.CurrentState?.Id ?? 0;
                UpdateLevelState();
            }
        }

        public void On(EntitySpawnVisualizationEvent eventData)
        {
            ControlComponent controlComponent;
            TeamComponent teamComponent;
            // Entities lacking either a control or a team component are ignored entirely,
            // including the audio-parameter publish at the end.
            if (!eventData.Entity.TryGetComponent(out controlComponent) || !eventData.Entity.TryGetComponent(out teamComponent))
            {
                return;
            }

            // AI characters feed the awareness map. Any other character widens the hostile-team
            // set; for example, a player on team 1 adds every team that TeamInfoComponent reports
            // as hostile to team 1.
            if (controlComponent.IsAIControlled)
            {
                AwarenessStateComponent awarenessStateComponent;
                // AI characters without an awareness component return here and also skip the
                // audio-parameter publish.
                if (!eventData.Entity.TryGetComponent(out awarenessStateComponent))
                {
                    return;
                }

                // The initial state comes from the component at spawn, with a null state stored as
                // 0.
                var newInfo = new AwarenessStateInfo(teamComponent.Team.ID, awarenessStateComponent.CurrentState?.Id ?? 0);
                mAwarenessStates.Add(eventData.Entity, newInfo);
                UpdateLevelState();
            }
            else
            {
                mHostileTeams.AddMany(mTeamInfoComponent.GetAllHostileTeamsFor(teamComponent.Team.ID));
                UpdateLevelState();
            }

            // Hands UpdateActiveAudioParameter for this entity to the visualization publisher
            // instead of calling it directly, the same path the selected-item handler uses.
            mGameworldInstance.VisualizationPublisher.Publish(new VisualEntityActionVisualizationItem<IVisualEntity>(mVisualEntityRegistry, eventData.Entity, UpdateActiveAudioParameter, null));
        }

        public void On(SelectedItemChangedEvent eventData)
        {
            // A new selected item changes which item components UpdateActiveAudioParameter merges,
            // so the parameters are reapplied.
            mGameworldInstance.VisualizationPublisher.Publish(new VisualEntityActionVisualizationItem<IVisualEntity>(mVisualEntityRegistry, eventData.Entity, UpdateActiveAudioParameter, null));
        }

        public void On(StateChangeEvent eventData)
        {
            // Only awareness state changes matter here. A change with no new state id keeps the
            // stored state but still recomputes the level.
            if (eventData.StateChanges.AffectedComponent is AwarenessStateComponent)
            {
                AwarenessStateInfo info;
                if (mAwarenessStates.TryGetValue(eventData.Entity, out info))
                {
                    if (eventData.StateChanges.NewStateId.HasValue)
                    {
                        info.CurrentState = eventData.StateChanges.NewStateId.Value;
                    }
                    UpdateLevelState();
                }
            }
        }

        private void OnIsBusyChanged(bool isBusy)
        {
            // Work happens only when the busy flag clears. A non-visual active entity yields null
            // from the cast, and UpdateActiveAudioParameter returns early for null.
            if (!isBusy)
            {
                UpdateActiveAudioParameter(mActiveEntity.VisualEntity as IVisualEntity);
            }
        }

        public void SetGameobjectSurface([NotNull] GameObject gameObject, AudioGameobjectParameter<SurfaceType> parameter, SurfaceType value)
        {
            mAudioEngine.SetGameobject(gameObject, parameter, value);
        }

        public void SetGameobjectTails([NotNull] GameObject gameObject, AudioGameobjectParameter<TailsType> parameter, TailsType value)
        {
            mAudioEngine.SetGameobject(gameObject, parameter, value);
        }

        public void SetGameobjectImpact([NotNull] GameObject gameObject, AudioGameobjectParameter<ImpactType> parameter, ImpactType value)
        {
            mAudioEngine.SetGameobject(gameObject, parameter, value);
        }

        public void SetGameobjectStep([NotNull] GameObject gameObject, AudioGameobjectParameter<StepType> parameter, StepType value)
        {
            mAudioEngine.SetGameobject(gameObject, parameter, value);
        }

        public void SetGameobjectWeapon([NotNull] GameObject gameObject, AudioGameobjectParameter<WeaponType> parameter, WeaponType value)
        {
            mAudioEngine.SetGameobject(gameObject, parameter, value);
        }

        /// <summary>
        /// Priority is combat, then aware, then suspicious, then peace when pacified, else
        /// unaware; e.g. one entity in 1441795 and two in 1441794 gives aware.
        /// </summary>
        private void UpdateLevelState()
        {
            int numberCombatants = 0;
            int numberGroups = 0;
            // A battle is only possible while there are tracked AI characters and at least one
            // hostile team.
            bool battleGoesOn = mAwarenessStates.Count > 0 && mHostileTeams.Count > 0;
            if (battleGoesOn)
            {
                foreach (Entity entity in mAwarenessStates.Keys)
                {
                    // This checks each tracked entity's team against the hostile teams; a match on
                    // any key keeps the flag true.
                    if (mHostileTeams.Contains(mAwarenessStates[entity].Team))
                    {
                        battleGoesOn = true;
                        break;
                    }
                    battleGoesOn = false;
                }
            }

            // The second pass counts states and can turn the battle off. Any hostile-team entity
            // at 0, unaware, pacified or suspicious forces battleGoesOn false, while alarmed
            // entities count as groups whatever their team. For example, two hostile alarmed
            // entities plus one hostile unaware entity give no combat and one group, so the result
            // is aware. With every hostile-team entity alarmed, the result is combat. Unknown
            // states only log and change neither the counts nor the flag.
            foreach (KeyValuePair<Entity, AwarenessStateInfo> characterAwareness in mAwarenessStates)
            {
                switch (characterAwareness.Value.CurrentState)
                {
                    case 0:
                    case GameLogicIDs.States.AwarenessUnaware:
                    case GameLogicIDs.States.AwarenessPacified:
                        if (mHostileTeams.Contains(characterAwareness.Value.Team))
                        {
                            battleGoesOn = false;
                        }
                        break;
                    case GameLogicIDs.States.AwarenessSuspicious:
                        numberCombatants++;
                        if (mHostileTeams.Contains(characterAwareness.Value.Team))
                        {
                            battleGoesOn = false;
                        }
                        break;
                    case GameLogicIDs.States.AwarenessAlarmed:
                        numberGroups++;
                        break;
                    default:
                        Logger.Default.Error($"{nameof(BattleAudioManager)}.{nameof(UpdateLevelState)}(): {characterAwareness.Key}: Unkown awarenessstate {GameLogicIDs.GetShortPropertyName(characterAwareness.Value.CurrentState)}");
                        break;
                }
            }

            LevelState? levelState;
            if (battleGoesOn)
            {
                levelState = LevelState.combat;
            }
            else if (numberGroups > 0)
            {
                levelState = LevelState.aware;
            }
            else if (numberCombatants > 0)
            {
                levelState = LevelState.suspicious;
            }
            else if (mBattleObjectivesSystem.IsBattlePacified)
            {
                levelState = LevelState.peace;
            }
            else
            {
                levelState = LevelState.unaware;
            }

            // The level is published only when it differs from the last one, inside a
            // VisualizationUnitPublisher scope. The lambda captures this call's local levelState,
            // which is always assigned, so Value is the level computed here.
            if (mCurrentLevelstate != levelState)
            {
                mCurrentLevelstate = levelState;
                using (new VisualizationUnitPublisher(mGameworldInstance))
                {
                    mGameworldInstance.VisualizationPublisher.Publish(new ActionAsVisualizationItem(() =>
                    {
                        mAudioEngine.SetGlobal(AudioParameters.level, levelState.Value);
                    }));
                }
            }
        }

        private void OnActiveEntityChanged(object sender, EventArgs e)
        {
            // Drops the bindings to the previous active entity before binding the new one;
            // Initialize runs even when there is no visual entity.
            mBindings.Clear();
            IVisualEntity visualEntity = mActiveEntity.VisualEntity as IVisualEntity;
            if (visualEntity != null)
            {
                UpdateActiveAudioParameter(visualEntity);
                // Each MultiValue binding passes the current and maximum values together to its
                // handler.
                mBindings.MultiValue(visualEntity.CharacterViewModel.CurrentHealth, visualEntity.CharacterViewModel.MaximumHealth, OnActiveEntityHealthChanged);
                mBindings.MultiValue(visualEntity.CharacterViewModel.CurrentRage, visualEntity.CharacterViewModel.MaximumRage, OnActiveEntityRageChanged);
            }
            mBindings.Initialize();
        }

        /// <summary>
        /// Null covers both a missing visual entity and a failed cast in the callers.
        /// </summary>
        private void UpdateActiveAudioParameter(IVisualEntity visualEntity)
        {
            if (visualEntity == null)
            {
                return;
            }
            // Collects the parameter components from the character and from its currently selected
            // item, sorts them by the component's own ordering, and applies each one in turn to
            // the character's GameObject.
            var components = new List<ActiveAudioParametersComponent>();
            components.AddRange(visualEntity.Entity.GetComponents<ActiveAudioParametersComponent>());
            Entity selectedItem = mEquipmentSystem.GetCurrentSelectedItem(visualEntity.Entity);
            if (selectedItem != null)
            {
                components.AddRange(selectedItem.GetComponents<ActiveAudioParametersComponent>());
            }
            components.Sort();
            foreach (ActiveAudioParametersComponent activeAudioParameterComponent in components)
            {
                mAudioEngine.SetGameobject(visualEntity.CharacterController.GameObject, activeAudioParameterComponent.Parameters);
            }
        }

        private void OnActiveEntityRageChanged(int current, int max)
        {
            // Rage is sent as a percentage of its maximum; for example, 50 of 200 gives 25.
            mAudioEngine.SetGlobal(AudioParameters.adrenalin, (float) current / max * 100);
        }

        private void OnActiveEntityHealthChanged(int current, int max)
        {
            // Health is sent as a percentage of its maximum; for example, 30 of 120 gives 25.
            mAudioEngine.SetGlobal(AudioParameters.health, (float) current / max * 100);
        }
    }
}
