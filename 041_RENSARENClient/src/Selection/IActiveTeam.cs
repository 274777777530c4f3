/*
 * Exposes the team whose turn is active: the owning player id, whether a player or the AI controls
 * it, its team entities, its ActiveTeamType and an OnActiveTeamChanged event.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing;
using RENSAREN.Client.Visualization;
using RENSAREN.Client.Visualization.Agents;
using System;
using System.Collections.Generic;

namespace RENSAREN.Client.Selection
{
	public interface IActiveTeam
	{
		int PlayerId { get; }

		bool IsControlledByPlayer { get; }
		bool IsControlledByAI { get; }

		bool NoActiveTeamAssigned();
		IEnumerable<ITeamEntity> TeamEntities { get; }
		ActiveTeamType TeamType { get; set; }

		/// <summary>
		/// ActiveTeamChanged receives the whole new state in one call: the entity group, the
		/// activatable and non-activatable visual members, the active entity and the selection.
		/// </summary>
		void ActiveTeamChanged(IEntityGroup entityGroup, IEnumerable<IGenericVisualEntity> activatableTeamMembers, IEnumerable<IGenericVisualEntity> nonActivatableTeamMembers, IActiveEntity activeEntity, ISelection selection);
		event EventHandler OnActiveTeamChanged;

		ITeamEntity GetNextActivePlayer();
	}
}
