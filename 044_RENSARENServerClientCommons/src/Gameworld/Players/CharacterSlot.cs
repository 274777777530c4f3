/*
 * Tracks whether one character is currently spawned. Spawn and Despawn set or clear that flag only
 * when the agent's template ID matches the character's, and ignore any other agent.
 */
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Players;

namespace RENSAREN.ServerClientCommons.Gameworld.Players
{
	class CharacterSlot
	{
		public ICharacter Character { get; private set; }
		public bool IsSpawned { get; private set; }

		public CharacterSlot( ICharacter character, bool isSpawned )
		{
			Character = character;
			IsSpawned = isSpawned;
		}

		public void Spawn( Agent agent )
		{
			if ( Character.TemplateId != agent.AgentTemplateId )
				return;

			IsSpawned = true;
		}

		public void Despawn( Agent agent )
		{
			if ( Character.TemplateId != agent.AgentTemplateId )
				return;

			IsSpawned = false;
		}
	}
}
