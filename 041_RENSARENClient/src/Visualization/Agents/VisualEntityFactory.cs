/*
 * Builds client-side visual cores and character agents from spawn events, keeping one instantiated
 * GameObject per player and skin in a shared cache. FetchCachedEntity looks the GameObject up or
 * creates it, logging a layer check and attaching a hidden connector component; CreateLogic then
 * builds the animation stack and the logic object and registers that logic to the component.
 * CreateCoreAgent, CreateCharacterAgent and Cache all fill the cache, DisableAgent searches it,
 * and Dispose detaches controllers, destroys the GameObjects and empties it.
 */
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Core.Compatibility.Functional;
using RENSAREN.Client.Interfaces.Configuration;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.Visualization.Agents;
using RENSAREN.Client.Interfaces.Visualization.Picker;
using RENSAREN.Client.Mission;
using RENSAREN.Client.Visualization.Picker;
using RENSAREN.Core.Compability.Interfaces.Timing;
using RENSAREN.Core.Compability.Interfaces.Trigger;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.ServerClientCommons.Gameworld.Turnbased;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationEvents;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;
using RENSAREN.UnityCommons.Animation;
using RENSAREN.UnityCommons.Animation.BodyPart;
using RENSAREN.UnityCommons.Animation.Parameter;
using RENSAREN.UnityCommons.Interfaces.Utilities.ComponentSystem;
using RENSAREN.UnityCommons.Visualization.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace RENSAREN.Client.Visualization.Agents
{
  public class VisualEntityFactory : Interfaces.Visualization.Agents.IVisualEntityFactory, IDisposable
  {
    private readonly IComponentManager mComponentManager;
    private readonly IUpdateDispatcher mUpdateDispatcher;
    private readonly BaseConfiguration mBaseConfiguration;
    private readonly TimelineFactory mTimelineFactory;
    private readonly IAgentPrefabInstantiator mAgentPrefabInstantiator;
    private readonly IFloatingTextSpawner mFloatingTextSpawner;
    /// <summary>
    /// Outer key is the player id, inner key the skin; once a pair is cached, every later fetch
    /// reuses that GameObject instead of instantiating again.
    /// </summary>
    private readonly Dictionary<ulong, Dictionary<ISkinData, GameObject>> mEntityCache = new Dictionary<ulong, Dictionary<ISkinData, GameObject>>(new AotCompatibleComparer<ulong>());

    public VisualEntityFactory(
      IComponentManager componentManager,
      IUpdateDispatcher updateDispatcher,
      BaseConfiguration baseConfiguration,
      TimelineFactory timelineFactory,
      IAgentPrefabInstantiator agentPrefabInstantiator,
      IFloatingTextSpawner floatingTextSpawner)
    {
      mComponentManager = componentManager;
      mUpdateDispatcher = updateDispatcher;
      mBaseConfiguration = baseConfiguration;
      mTimelineFactory = timelineFactory;
      mAgentPrefabInstantiator = agentPrefabInstantiator;
      mFloatingTextSpawner = floatingTextSpawner;
    }

    /// <summary>
    /// The player's inner dictionary is created on first use, and a GameObject is instantiated only
    /// on a miss. For example, player 5 with skin A instantiates once, a second request for the
    /// same pair returns the same component, and player 6 with skin A gets its own GameObject. The
    /// result is GetComponent&lt;T&gt; on the cached object, so it relies on
    /// SetupConnectorComponent having attached T when the object was created.
    /// </summary>
    private T FetchCachedEntity<T>(ulong playerId, ISkinData agentSkin) where T : UnityComponent, IVisualAgentComponent
    {
      if (!mEntityCache.ContainsKey(playerId))
        mEntityCache.Add(playerId, new Dictionary<ISkinData, GameObject>());

      Dictionary<ISkinData, GameObject> existingPrefabs = mEntityCache[playerId];
      GameObject prefab;
      // Lookup depends on how the ISkinData instances compare as dictionary keys.
      if (!existingPrefabs.TryGetValue(agentSkin, out prefab))
      {
        prefab = CreateEntityFromSkin<T>(agentSkin);
        existingPrefabs.Add(agentSkin, prefab);
      }
      return prefab.GetComponent<T>();
    }

    private GameObject CreateEntityFromSkin<T>(ISkinData agentSkin)
      where T : UnityComponent, IVisualAgentComponent
    {
      GameObject entityPrefab = mAgentPrefabInstantiator.InstantiateAgent(agentSkin);
      // A wrong layer is only logged and the object is still used. The picker raycasts only
      // against the "Grid Plane" and "Pickable" layers, so an agent on another layer would not
      // receive clicks.
      VerifyLayer(entityPrefab);
      SetupConnectorComponent<T>(entityPrefab);

      return entityPrefab;
    }

    private void SetupConnectorComponent<T>(GameObject entityPrefab) where T : UnityComponent, IVisualAgentComponent
    {
      var connectorComponent = mComponentManager.CreateComponentConnector<T>(entityPrefab);
      // New connectors start hidden, and nothing in this class sets them visible again.
      connectorComponent.Visible = false;
    }

    /// <summary>
    /// The cached component is reused for this player and skin; a fresh VisualCore is built around
    /// it each time. The OnHealthChanged subscription lets health changes raised by the logic reach
    /// the component.
    /// </summary>
    public IVisualCore CreateCoreAgent(CoreSpawnVisualizationEvent spawnEvent)
    {
      VisualCoreComponent component = FetchCachedEntity<VisualCoreComponent>(spawnEvent.PlayerId,
        spawnEvent.SkinData);

      VisualCore entity = CreateLogic(spawnEvent, component);
      entity.LookDirection = spawnEvent.ViewDirection;
      entity.OnHealthChanged += component.OnHealthChanged;
      return entity;
    }

    /// <summary>
    /// The spawn event's predefined commands are wrapped together with the triggerable element into
    /// the verificator handed to the new agent.
    /// </summary>
    public IVisualAgent CreateCharacterAgent(CharacterSpawnVisualizationEvent spawnEvent, ITriggerableElement triggerable)
    {
      VisualAgentComponent visualEntityComponent = FetchCachedEntity<VisualAgentComponent>(spawnEvent.PlayerId,
        spawnEvent.SkinData);

      ScriptedActionVerificator scriptedActionVerificator = new ScriptedActionVerificator(
        new PredefinedCommands(triggerable, spawnEvent.PredefinedCommands)
        );

      return CreateLogic(spawnEvent, visualEntityComponent, scriptedActionVerificator, spawnEvent.FactionID);
    }

    /// <summary>
    /// Scans this player's cached GameObjects for the VisualAgentComponent whose controller is the
    /// VisualAgent with this ID. The cache indexer throws KeyNotFoundException if the player was
    /// never cached. SingleOrDefault yields null when nothing matches, in which case nothing
    /// happens, and throws if more than one object matches. The GameObject itself stays in the
    /// cache for reuse.
    /// </summary>
    public void DisableAgent(ulong playerID, int agentID)
    {
      Dictionary<ISkinData, GameObject> cachedEntities = mEntityCache[playerID];

      VisualAgentComponent entityComponent = cachedEntities.Values
        .Select(entry => new {gameObject = entry, component = entry.GetComponent<VisualAgentComponent>()})
        .Where(a => a.component != null)
        .Select(a => new {gameObject = a, visualAgent = (VisualAgent)a.component.Controller})
        .Where(a => a.visualAgent != null && a.visualAgent.ID == agentID)
        .Select(a => a.gameObject.component)
        .SingleOrDefault();

      if (entityComponent != null)
      {
        // Clearing the random animator and controller detaches the component from its agent logic.
        entityComponent.RandomAnimator = null;
        entityComponent.Controller = null;
      }
    }

    private static void VerifyLayer(GameObject gameObject)
    {
      int pickableLayer = LayerMask.NameToLayer("Pickable");
      if (gameObject.layer != pickableLayer)
      {
        Logger.Error("GameObject {0} on wrong layer: '{1}', should be on 'Pickable' instead", gameObject.name, LayerMask.LayerToName(gameObject.layer));
      }
    }

    /// <summary>
    /// The animation stack is built around this component, and the random animation trigger is
    /// stored on it. That trigger replaces any trigger left by an earlier create on the same cached
    /// component. The core differs from the character variant in its last trigger argument (3
    /// rather than 2) and in also receiving a GroundMeshUtility for the "Grid Plane" layer.
    /// </summary>
    private VisualCore CreateLogic(CoreSpawnVisualizationEvent spawnEvent, VisualCoreComponent component)
    {
      var animationUtility = new AnimationUtilities(component);
      var animationTransitionFactory =
          new AnimationTransitionFactory(new TransitionStateFactory(animationUtility, 8.0f, 4.0f));
      MecanimManager mecanimManager = new MecanimManager(
        new AnimationParameterFactory(component),
        animationTransitionFactory,
        new BodyAnimationTransition(),
        animationUtility);

      component.RandomAnimator = new RandomAnimationTrigger(mecanimManager, mBaseConfiguration.MinimumAnimationTime, mBaseConfiguration.MaximumAnimationTime, 3);

      var meshUtility = new GroundMeshUtility(100.0f, "Grid Plane");

      VisualCore logic = new VisualCore(
        spawnEvent.AgentId,
        spawnEvent.Health,
        spawnEvent.Aether,
        spawnEvent.PlayerId,
        spawnEvent.TeamID,
        spawnEvent.CoreData,
        spawnEvent.AetherShellData,
        new SkillLoadout(spawnEvent.SkillLoadout),
        mecanimManager,
        meshUtility,
        mTimelineFactory,
        mUpdateDispatcher,
        spawnEvent.SkinData,
        mFloatingTextSpawner,
        spawnEvent.FactionID);

      // Registration links the component to the new logic. The picker and DisableAgent later read
      // the component's Controller to find the logic.
      mComponentManager.RegisterToExistingComponent<VisualCore, VisualCoreComponent>(component, logic);
      return logic;
    }

    /// <summary>
    /// Mirrors the core variant, but with trigger argument 2, no ground mesh, and with the
    /// verificator and faction id passed to the agent.
    /// </summary>
    private VisualAgent CreateLogic(
      CharacterSpawnVisualizationEvent spawnEvent,
      VisualAgentComponent component,
      IScriptedActionVerificator scriptedActionVerificator,
      ulong factionID)
    {
      var animationUtility = new AnimationUtilities(component);
      var animationTransitionFactory =
          new AnimationTransitionFactory(new TransitionStateFactory(animationUtility, 8.0f, 4.0f));
      MecanimManager mecanimManager = new MecanimManager(
        new AnimationParameterFactory(component),
        animationTransitionFactory,
        new BodyAnimationTransition(),
        animationUtility);

      component.RandomAnimator = 
        new RandomAnimationTrigger(
            mecanimManager, 
            mBaseConfiguration.MinimumAnimationTime, 
            mBaseConfiguration.MaximumAnimationTime, 
            2);

      VisualAgent agent = new VisualAgent(
        spawnEvent.AgentId,
        spawnEvent.Health,
        spawnEvent.Aether,
        spawnEvent.PlayerId,
        spawnEvent.TeamID,
        spawnEvent.CharacterData,
        new SkillLoadout(spawnEvent.SkillLoadout),
        mecanimManager,
        mTimelineFactory,
        mUpdateDispatcher,
        scriptedActionVerificator,
        spawnEvent.SkinData,
        mFloatingTextSpawner,
        factionID);

      mComponentManager.RegisterToExistingComponent<VisualAgent, VisualAgentComponent>(component, agent);

      return agent;
    }

    /// <summary>
    /// Controllers are cleared on every cached object before any object is destroyed, so components
    /// stop referring to their logic. Unity's Object.Destroy takes effect at the end of the frame.
    /// Clearing the dictionary means a later fetch instantiates fresh objects.
    /// </summary>
    public void Dispose()
    {
      mEntityCache.Values
        .Apply(entity => entity.Values
          .Select(a => a.GetComponent<UnityComponent>())
          .Apply(c => c.Controller = null));
      mEntityCache.Values.Apply(playerEntities => playerEntities.Values.Apply(UnityEngine.Object.Destroy));
      mEntityCache.Clear();
    }

    /// <summary>
    /// Preloads a character GameObject for this player and skin, so a later CreateCharacterAgent
    /// finds it already in the cache.
    /// </summary>
    public void Cache(ISkinData agentSkin, ulong playerId)
    {
      FetchCachedEntity<VisualAgentComponent>(playerId, agentSkin);
    }
  }
}
