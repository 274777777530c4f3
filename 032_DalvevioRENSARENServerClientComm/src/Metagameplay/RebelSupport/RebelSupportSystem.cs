/*
 * Tracks the entities that carry a WorldMapRebelSquadComponent, mirrors them into the observable
 * RebelSquads, and moves their rebels in and out of battle as gameworld instances change.
 * Component-added, component-removed and entity-system-loaded events keep a private list current,
 * and UpdateObservable then reconciles RebelSquads against it. A WorldMapBattleEvent stores the
 * pending battle. When a world-map instance is about to be disposed while a battle is pending, the
 * rebels of squads on the battle's graph node are tagged as player agents and gathered in
 * BattleReadyRebels. When a non-world-map instance is disposed, or a world-map instance is
 * created, those rebels lose the tag, dead ones are removed, and living ones are restored through
 * an activity.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Simulation;
using Dalvevio.Unity.NGUI.DataBinding;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;


namespace Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.RebelSupport
{
	public class RebelSupportSystem : IRebelSupportSystem, IGameworldSystem,
		IEventListener<ComponentAddedEvent<WorldMapRebelSquadComponent>>,
		IEventListener<ComponentRemovedEvent>,
		IEventListener<WorldMapBattleEvent>, IEventListener<WorldMapPostBattleEvent>,
		IEventListener<PreGameworldInstanceDisposedEvent>, IEventListener<GameworldInstanceDisposedEvent>, IEventListener<GameworldInstanceCreatedEvent>,
        IEventListener<EntitySystemLoadedEvent>
	{
		private readonly IEntityFactory mEntityFactory;
		private readonly EntitySystem mEntitySystem;
		/// <summary>
		/// This is null from GameworldInstanceDisposedEvent until the next
		/// GameworldInstanceCreatedEvent, and CleanRebelEntities skips restoring living rebels
		/// while it is null.
		/// </summary>
		private IGameworldInstance mGameworldInstance = null;
		/// <summary>
		/// Set by WorldMapBattleEvent and cleared by WorldMapPostBattleEvent; rebels are prepared
		/// only while it is set.
		/// </summary>
		private WorldMapBattle mLatestWorldMapBattle;
		/// <summary>
		/// Holds which entities count as squads; RebelSquads is rebuilt from this list and not the
		/// other way round.
		/// </summary>
		private readonly List<Entity> mWorldMapRebelEntities = new List<Entity>(2);

	    public RebelSupportSystem(IEntityFactory entityFactory, EntitySystem entitySystem)
		{
			mEntitySystem = entitySystem;
			mEntityFactory = entityFactory;
			RebelSquads = new ObservableCollection<Entity>(new List<Entity>(2));
			BattleReadyRebels = new List<Entity>(4);
		}

        #region Events

        /// <summary>
        /// Each newly tracked squad gets the player's PlayerId in its ControlComponent, and one is
        /// created if it is missing. The player lookup runs before the duplicate check, so it
        /// throws even for an already tracked entity if no player agent exists.
        /// </summary>
        public void On(ComponentAddedEvent<WorldMapRebelSquadComponent> eventData)
		{
			ControlComponent playerControlComponent = GetPlayerControlComponent();

			if (!mWorldMapRebelEntities.Contains(eventData.Entity))
			{
				mWorldMapRebelEntities.Add(eventData.Entity);

				ControlComponent entityControlComponent;
				if (!eventData.Entity.TryGetComponent(out entityControlComponent))
				{
					entityControlComponent = new ControlComponent();
					mEntitySystem.AddComponent(eventData.Entity, entityControlComponent);
				}

				entityControlComponent.PlayerId = playerControlComponent.PlayerId;

				UpdateObservable();
			}
		}

		/// <summary>
		/// This handler receives every component removal, and any component other than a squad
		/// component returns at once.
		/// </summary>
		public void On(ComponentRemovedEvent eventData)
		{
			if (!(eventData.Component is WorldMapRebelSquadComponent)) { return; }

			if (mWorldMapRebelEntities.Contains(eventData.Entity))
			{
				mWorldMapRebelEntities.Remove(eventData.Entity);

				UpdateObservable();
			}
		}

		public void On(GameworldInstanceCreatedEvent eventData)
		{
			mGameworldInstance = eventData.GameworldInstance;
			// Rebels left from a battle are cleaned here, after mGameworldInstance is set, so its
			// activity system can restore the survivors.
			if (mGameworldInstance.LevelInformations.IsWorldMap) { CleanRebelEntities(); }
		}

		public void On(PreGameworldInstanceDisposedEvent eventData)
		{
			// This relies on the created event having set mGameworldInstance. Leaving the world
			// map with a battle pending prepares rebels, and leaving any other level cleans them
			// up.
			if (mGameworldInstance.LevelInformations.IsWorldMap)
			{
				if (mLatestWorldMapBattle != null) { PrepareRebelEntities(); }
			}
			else { CleanRebelEntities(); }
		}

		public void On(GameworldInstanceDisposedEvent eventData)
		{
			mGameworldInstance = null;
		}

		public void On(WorldMapBattleEvent eventData)
		{
			mLatestWorldMapBattle = eventData.Battle;		}

		public void On(WorldMapPostBattleEvent eventData)
		{
			mLatestWorldMapBattle = null;
		}

        #endregion

        private ControlComponent GetPlayerControlComponent()
		{
			return GetPlayerWorldMapAgent().GetComponent<ControlComponent>();
		}

		private Entity GetPlayerWorldMapAgent()
		{
			// Takes the first agent with IsPlayer set; First throws if there is none.
			return mEntitySystem.GetEntitiesAndComponent<WorldMapAgentComponent>()
				.Where(a => a.Value.IsPlayer).Select(a => a.Key).First();
		}

		/// <summary>
		/// Starts from an empty BattleReadyRebels. For example, two tracked squads on the node with
		/// two and three rebels give five battle-ready entries.
		/// </summary>
		private void PrepareRebelEntities()
		{
			CleanRebelEntities();
			if (mLatestWorldMapBattle != null)
			{
				foreach (WorldMapRebelSquadComponent squadComponent in mLatestWorldMapBattle.GraphNode.OccupyingEntities.Where(a => RebelSquads.Contains(a)).Select(a => a.GetComponent<WorldMapRebelSquadComponent>()).ToArray())
				{
					foreach (Entity rebelEntity in squadComponent.RebelEntities)
					{
						if (!rebelEntity.HasComponent<IsPlayerAgentComponent>()) { mEntitySystem.AddComponent(rebelEntity, new IsPlayerAgentComponent()); }

						BattleReadyRebels.Add(rebelEntity);
					}
				}
			}
		}

		/// <summary>
		/// Removes the player-agent tag from all battle-ready rebels, then splits them by
		/// IsAgentDead before clearing the list.
		/// </summary>
		private void CleanRebelEntities()
		{
			BattleReadyRebels.Apply(a => mEntitySystem.RemoveComponents<IsPlayerAgentComponent>(a));

            List<Entity> livingPostBattleEntities = BattleReadyRebels.Where(a => !a.IsAgentDead()).ToList();
            List<Entity> deadPostBattleEntites = BattleReadyRebels.Where(a => a.IsAgentDead()).ToList();

            BattleReadyRebels.Clear();

            // Each dead rebel is unregistered and removed from the RebelEntities of every squad
            // that has the component.
            foreach (Entity deadPostBattleEntity in deadPostBattleEntites)
            {
                mEntitySystem.Unregister(deadPostBattleEntity);

                RebelSquads.Apply(a =>
                    {
                        WorldMapRebelSquadComponent squadComponent;
                        if (a.TryGetComponent(out squadComponent)) squadComponent.RebelEntities.Remove(deadPostBattleEntity);
                    });
            }

            // Without an instance, living rebels leave BattleReadyRebels without being cleaned or
            // restored.
            if (mGameworldInstance != null)
            {
                IActivitySystem activitySystem = mGameworldInstance.ActivitySystem;
                foreach (Entity livingPostBattleEntity in livingPostBattleEntities)
                {
                    mEntitySystem.CleanBattleMapComponents(livingPostBattleEntity);
                    // The result of TryRunActivity is ignored, and the position passed is the
                    // invalid vector.
                    activitySystem.TryRunActivity(GameLogicIDs.Activities.RestoreRebel, NullTriggerActivityContext.Instance, livingPostBattleEntity, global::RENSAREN.Core.Compatibility.Math.IntVector2D.InvalidVector);
                }
            }
		}

		private void UpdateObservable()
		{
			// ToArray takes a snapshot of the stale squads so that none are removed while
			// RebelSquads is being enumerated. Existing entries keep their place, and missing ones
			// are appended.
			RebelSquads.Where(a => !mWorldMapRebelEntities.Contains(a)).ToArray().Apply(a => RebelSquads.Remove(a));
			mWorldMapRebelEntities.Where(a => !RebelSquads.Contains(a)).Apply(a => RebelSquads.Add(a));
		}

        public IObservableCollection<Entity> RebelSquads { get; }
        public List<Entity> BattleReadyRebels { get; }

        public void On(EntitySystemLoadedEvent eventData)
        {
            // Replays the added event for each loaded squad, then re-lists as battle-ready those
            // rebels that have an IPositionComponent, so a later cleanup still reaches them.
            foreach (KeyValuePair<Entity, WorldMapRebelSquadComponent> entityWorldMapRebelSquadComponentPair in mEntitySystem.GetEntitiesAndComponent<WorldMapRebelSquadComponent>())
            {
                On(new ComponentAddedEvent<WorldMapRebelSquadComponent>(entityWorldMapRebelSquadComponentPair.Key, entityWorldMapRebelSquadComponentPair.Value));
                foreach (Entity rebelEntity in entityWorldMapRebelSquadComponentPair.Value.RebelEntities.Where(a => a.HasComponent<IPositionComponent>())) BattleReadyRebels.Add(rebelEntity);
            }
        }
		/// <summary>
		/// Returns false if the squad is untracked, if templateID is 0, or if the squad is full;
		/// for example, MaxRebels 3 with 3 rebels refuses. Otherwise the rebel is created, placed
		/// on the squad's stage, appended to the squad, and given the player's PlayerId.
		/// </summary>
		public bool AddRebelToRebelSquad(Entity squad, int templateID)
		{
			if (!RebelSquads.Contains(squad) || templateID == 0) { return false; }

			WorldMapRebelSquadComponent rebelSquadComponent = squad.GetComponent<WorldMapRebelSquadComponent>();

			if (rebelSquadComponent.MaxRebels <= rebelSquadComponent.RebelEntities.Count) { return false; }

			ControlComponent playerControlComponent = GetPlayerControlComponent();

			Entity newRebelEntity = mEntityFactory.CreateEntityFromTemplateId(templateID);
			mEntitySystem.MoveToStageOfEntity(newRebelEntity, squad);

			rebelSquadComponent.RebelEntities.Add(newRebelEntity);

			ControlComponent rebelControlComponent;
			if (!newRebelEntity.TryGetComponent(out rebelControlComponent))
			{
				rebelControlComponent = new ControlComponent();
				mEntitySystem.AddComponent(newRebelEntity, rebelControlComponent);
			}

			rebelControlComponent.PlayerId = playerControlComponent.PlayerId;

			return true;
		}
    }
}
