using System.Linq;
using RENSAREN.Core.Compatibility.Components;
using RENSAREN.Core.Compatibility.Logging;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities
{
	/// <summary>
	/// Factory class for building a fresh Entity from an Entity Template. Initializes all the Components to the defined defaults.
	/// 
	/// Usage: GameWorld.EntityFactory.CreateEntityFromTemplateId(42)
	/// </summary>
	public class EntityFactory : IEntityFactory
	{
		private readonly EntitySystem mEntitySystem;
		private readonly IStaticData mStaticData;

		/// <summary>
		/// Constructor for the Entity Factory class. Requires a static data store (for finding templates), and an Entity System (for creating and managing entities).
		/// </summary>
		/// <param name="staticData">Static data store containing the Entity Templates</param>
		/// <param name="entitySystem">The Entity system which manages the created entities</param>
		/// <param name="agentEntityQueue">Queue providing the agent entities for spawning</param>
		public EntityFactory (IStaticData staticData, EntitySystem entitySystem, IAgentEntityQueue agentEntityQueue)
		{
			AgentEntityQueue = agentEntityQueue;
			mEntitySystem = entitySystem;
			mStaticData = staticData;
		}

		/// <summary>
		/// Returns the Entity Template with the given ID from the Static Data store, or null if no template is found.
		/// </summary>
		/// <param name="templateId">Static data ID of the Entity Template</param>
		/// <returns>The Entity Template object if it is found, otherwise null.</returns>
		public IEntityTemplate GetEntityTemplate (int templateId)
		{
			EntityTemplate template;
			// A missing id is not an error here; callers decide whether to log it or simply return
			// null.
			if (mStaticData.GameData.EntityDefinitions.TryGetTemplate(templateId, out template)) {
				// Each call hands back a fresh instance rather than the stored template, so edits
				// made to it, such as the unique object identifier, stay with that one spawn.
				return template.Instantiate() as EntityTemplate;
			}
			return null;
		}

		/// <summary>
		/// Creates a single new Entity with the given Static Data ID, and gives it the provided Entity ID.
		/// </summary>
		/// <param name="templateId">Identifier of the Entity Template to use</param>
		/// <param name="id">The Entity ID to use for this instantiated Entity. If an Entity is found in the Entity System with this ID, it will be destroyed!</param>
		/// <returns>Reference to the newly created entity.</returns>
		public Entity CreateEntityFromTemplateId (int templateId, int id)
		{
			var template = GetEntityTemplate(templateId);
			if (template != null) {
				return CreateEntityFromTemplate(template, id);
			}
			return null;
		}

		/// <summary>
		/// Creates a single new entity with the given static data template ID, and assigns it an automatically generated ID.
		/// </summary>
		/// <param name="templateId">Identifier of the Entity Template to use</param>
		/// <returns>Reference to the newly created entity.</returns>
		public Entity CreateEntityFromTemplateId (int templateId)
		{
			var template = GetEntityTemplate(templateId);
			if (template != null) {
				return CreateEntityFromTemplate(template);
			}
			return null;
		}

		/// <summary>
		/// Create a single entity from the given template, and give it the provided Entity ID.
		/// </summary>
		/// <param name="template">The Entity Template to use as the base for the Entity</param>
		/// <param name="id">The Entity ID to use for this instantiated Entity. If an Entity is found in the Entity System with this ID, it will be destroyed!</param>
		public Entity CreateEntityFromTemplate (IEntityTemplate template, int id)
		{
			if (template == null) {
				return null;
			}

			// Lock the template, so it doesn't get destroyed midway through this function call
			template.AddReferenceToSelf();

			// The given id is passed straight to the entity system, which by the summary above
			// replaces any entity already holding it.
			var entity = mEntitySystem.CreateEntity(id: id);
			mEntitySystem.Register(entity, template);

			return entity;
		}

		/// <summary>
		/// Create a single entity from the given template.
		/// </summary>
		/// <param name="template">The Entity Template to use as the base for the Entity</param>
		public Entity CreateEntityFromTemplate (IEntityTemplate template)
		{
			if (template == null) {
				return null;
			}

			// Lock the template, so it doesn't get destroyed midway through this function call
			template.AddReferenceToSelf();

			// Unlike the overload above, the entity system picks the id.
			var entity = mEntitySystem.CreateEntity();
			mEntitySystem.Register(entity, template);

			return entity;
		}

		/// <summary>
		/// Returns an entity queue for setting up an agent entity for spawn.
		/// </summary>
		public IAgentEntityQueue AgentEntityQueue { get; }

		/// <inheritdoc />
		public IAgentBuilder CreateAgentBuilder(CharacterSpawnInfo characterSpawnInfo, Team team) {
			var agent = GetAgentForSpawn(characterSpawnInfo);
			if (agent == null) {
				return null;
			}

			// Both player spawns and template spawns reach this point, so the character id is set
			// on every agent returned, including the queued player entity.
			var gameplayProperties = mEntitySystem.GetComponent<GameplayPropertiesComponent>(agent);
			gameplayProperties.CharacterId = characterSpawnInfo.CharacterId;

			ControlComponent control;
			if (agent.TryGetComponent(out control)) {
				// A player spawn keeps whatever control it already has; only non-player agents are
				// reassigned to a team's player or to the computer.
				if (!characterSpawnInfo.IsPlayerSpawn) {
					if (team.HumanPlayers.Any()) {
						control.IsAIControlled = false;
						// With several human players on the team, control always goes to the first
						// one listed.
						control.PlayerId = team.HumanPlayers.First();
					} else {
						control.IsAIControlled = true;
					}
				}
			} else {
				// An agent with no control component gets one here, and this branch applies to
				// player spawns as well, using the same first-human-or-computer rule.
				mEntitySystem.AddComponent(agent, team.HumanPlayers.Any() ?
					ControlComponent.CreateForHumanPlayer(team.HumanPlayers.First()) :
					ControlComponent.CreateForAI());
			}

			// The builder wraps the agent whose character id and control settings were filled in
			// above.
			return new AgentBuilder(agent, mEntitySystem);
		}

		private Entity GetAgentForSpawn(CharacterSpawnInfo characterSpawnInfo) {
			if (characterSpawnInfo.IsPlayerSpawn) {
				return PlayerCharacterSpawn();
			}

			var template = ResolveTemplate(characterSpawnInfo);
			if (template == null) {
				Logger.Default.Error($"No entity found with template id {characterSpawnInfo.TemplateId}");
				return null;
			}
			return CreateEntityFromTemplate(template);
		}

		/// <summary>
		/// Returns null for player spawns, since those take an existing entity from the agent queue
		/// instead of a template.
		/// </summary>
		private IEntityTemplate ResolveTemplate(CharacterSpawnInfo characterSpawnInfo) {
			IEntityTemplate template = null;
			if (characterSpawnInfo.IsPlayerSpawn) {
				return null;
			}

			// The role check comes before the multi-tile check, so a spawn flagged as both is
			// treated as a role spawn and throws.
			if (characterSpawnInfo.IsRoleSpawn) {
				template = RoleSpawn(characterSpawnInfo);
			} else if (characterSpawnInfo.IsMultiTileSpawn()) {
				template = FromUniqueGameObject(characterSpawnInfo);
			}

			// Any spawn whose special path produced no template falls back to a plain lookup by
			// template id; when that also finds nothing, the caller logs an error and returns
			// null.
			template = template ?? DefaultTemplateSpawn(characterSpawnInfo);

			return template;
		}


		/// <summary>
		/// Creates a basic characters from a template.
		/// 
		/// Uses a static object template from the save data. These
		/// are dynamically generated by the tool at export time and contain all the 
		/// required components.
		/// </summary>
		private IEntityTemplate FromUniqueGameObject(CharacterSpawnInfo characterSpawnInfo) {
			var template = GetEntityTemplate(characterSpawnInfo.TemplateId);
			if (template == null) {
				return null;
			}
			
			// For unique game object spawns we set the identifier that will allow us to locate them 
			// again later on.
			var gameplayProperties = template.GetComponent<GameplayPropertiesComponent>();
			// This is written on the instance taken from the lookup above, so the identifier is
			// carried into the entity registered from it.
			gameplayProperties.UniqueGameObjectIdentifier = characterSpawnInfo.UniqueGameObjectIdentifier;

			return template;
		}


		private Entity PlayerCharacterSpawn() {
			// This can return null, and the builder then returns null without logging, unlike the
			// template path.
			return AgentEntityQueue.GetPlayerAgentEntity();
		}

		private IEntityTemplate RoleSpawn(CharacterSpawnInfo characterSpawnInfo) {
			// Role based loaders are no longer supported.
			throw new System.Exception("Role no longer supported!");
		}

		private IEntityTemplate DefaultTemplateSpawn(CharacterSpawnInfo characterSpawnInfo) {
			return GetEntityTemplate(characterSpawnInfo.TemplateId);
		}
	}
}
