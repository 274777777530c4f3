/*
 * Represents one player in a match: the player info, the core, and one slot per character that
 * records its spawn state. Spawn candidates, either for every unspawned character or for a single
 * scripted one, are placed relative to the player's core entity. That entity is found lazily in
 * the entity system by player ID. SpawnAgent and DespawnAgent keep the slots in step with agents
 * entering and leaving the world.
 */
using System.Collections.Generic;
using System.Linq;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Players;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Turnbased;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.ScriptedMissions;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;
using RENSAREN.ServerClientCommons.Metagameplay;
using RENSAREN.ServerClientCommons.Metagameplay.ScriptedMissions;
using Dalvevio.Core.Compatibility.AoT;

namespace RENSAREN.ServerClientCommons.Gameworld.Players
{
	public class Player : IPlayer
	{
		private readonly ICore mCore;
		private readonly IEnumerable<CharacterSlot> mCharacterSlots;
		private readonly IEntitySystem mEntitySystem;

		private Agent mCoreEntity;
		
		public Player(IPlayerInfo playerInfo, ICore core, IEnumerable<ICharacter> characters, IEntitySystem entitySystem)
		{
			mCore = core;
			// ToList builds the slots once, so spawn flags set later persist; a deferred Select
			// would produce fresh, unspawned slots on every enumeration.
			mCharacterSlots = characters.Select(character => new CharacterSlot(character, false)).ToList();
			mEntitySystem = entitySystem;

			PlayerInfo = playerInfo;
		}

		public ulong ID
		{
			get { return PlayerInfo.ID; }
		}

		public int TeamId
		{
			get { return PlayerInfo.TeamID; }
		}

		public ICore Core
		{
			get { return mCore; }
		}

		public IEnumerable<ICharacter> Characters
		{
			// Returns a new list on each call, so the slots cannot be changed through it.
			get { return mCharacterSlots.Select(slot => slot.Character).ToList(); }
		}

		public ICharacter this[ int templateId ]
		{
			get
			{
				// If several characters share a template ID, the first one wins.
				var character = Characters.FirstOrDefaultAotCompatible( candidate => candidate.TemplateId == templateId );

				if ( character == null )
					throw new System.ArgumentException( "Player does not contain a character with template ID " + templateId, "templateId" );

				return character;
			}
		}

		public CharacterSpawnCandidates GetSpawnCandidates()
		{
			return new CharacterSpawnCandidates(ID,
												mCharacterSlots
												.Where(slot => !slot.IsSpawned)
												.Select((s, index) => s.Character.GetSpawnCandidate(index, CorePosition)),
												CoreEntity.Id);
		}

		public CharacterSpawnCandidates GetScriptedSpawnCandidates(ITurnSlotContext turnSlotContext)
		{
			// Only the first predefined command is checked; any other command type leaves
			// spawnData null.
			var spawnData = turnSlotContext.PredefinedCommands.FirstOrDefaultAotCompatible() as ScriptedSpawnCommandData;

			if (spawnData == null)
				throw new System.InvalidOperationException("Predefined Commands are missing ScriptedSpawnCommandData. This is most likely caused by an unexpected character death or by a missing spawn commmand after an expected character death. Please check your ScriptedMissionDefinition.");

			var spawnDetails = GetSpawnDetails(
					spawnData.AgentTemplateId, 
					new ScriptedCharacterSpawnRestriction(spawnData.RestrictedSpawnCell, spawnData.FailedFloatingText));


			var scriptedSpawnCandidate = new List<CharacterSpawnCandidate> { spawnDetails };

			return new CharacterSpawnCandidates(ID, scriptedSpawnCandidate, CoreEntity.Id);
		}

		public CharacterSpawnCandidate GetSpawnDetails(int templateID)
		{
			return GetSpawnDetails(templateID, ScriptedCharacterSpawnRestriction.NoRestriction);
		}

		public CharacterSpawnCandidate GetSpawnDetails(int templateID, ScriptedCharacterSpawnRestriction spawnRestriction)
		{
			// Always uses index 0; the indexer throws ArgumentException if no character has this
			// template ID.
			return this[templateID].GetSpawnCandidate(0, CorePosition, spawnRestriction);
		}

		public IPlayerInfo PlayerInfo { get; private set; }

		public SpawnInfo GetSpawnInfo(int templateID, IntVector2D spawnPosition, ulong skinId)
		{
			return new SpawnInfo(templateID, spawnPosition, CorePosition.ViewDirection, skinId);
		}

		public void SpawnAgent(Agent agent)
		{
			if (agent.PlayerID != ID)
				return;

			// Only an unspawned slot of the same template is taken, so two characters sharing a
			// template fill separate slots.
			var slot = FindSlotForAgent(agent, false);
			
			if(slot != null)
				slot.Spawn(agent);
		}

		public void DespawnAgent(Agent agent)
		{
			if (agent.PlayerID != ID)
				return;

			// Only a spawned slot of that template is cleared; with none spawned, nothing changes.
			var slot = FindSlotForAgent(agent, true);
			
			if(slot != null)
				slot.Despawn(agent);
		}

		private CharacterSlot FindSlotForAgent(Agent agent, bool shouldBeSpawned)
		{
			return mCharacterSlots.FirstOrDefaultAotCompatible( slot => slot.Character.TemplateId == agent.AgentTemplateId &&
																		slot.IsSpawned == shouldBeSpawned );
		}

		IPositionComponent CorePosition
		{
			get { return mEntitySystem.GetComponent<IPositionComponent>(CoreEntity); }
		}

		public IEnumerable<ISkillData> Aethershells
		{
			get
			{
				// Each ID is cast to ulong for the lookup; the sequence is deferred, so it is
				// looked up again on each enumeration.
				return PlayerInfo.AetherShellIds.Select( a => Metagameplay.StaticGameData.Instance.AetherShells[(ulong)a] );
			}
		}

		private Agent CoreEntity
		{
			get
			{
				if (mCoreEntity == null)
				{
					// A null result is not cached, so the search repeats on each access until the
					// player's core entity exists.
					IEnumerable<Agent> agentsByCore = mEntitySystem.GetAgentsWithComponent<CoreComponent>();
					mCoreEntity = agentsByCore.FirstOrDefaultAotCompatible(core => core.PlayerID == ID);
				}

				return mCoreEntity;
			}
		}
	}
}
