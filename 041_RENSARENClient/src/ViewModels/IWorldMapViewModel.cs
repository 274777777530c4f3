/*
 * Extends the mission view model for the world map. It adds observable collections of visual
 * nodes, agents and rebel squad view models, the hovered node, the player's battle team and
 * faction groups, and the multiplayer manager.
 */
using System;
using Dalvevio.Multiplayer;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Visualization;
using RENSAREN.Client.Visualization.Agents;

namespace RENSAREN.Client.ViewModels
{
	public interface IWorldMapViewModel : IMissionViewModel
	{
		IObservableCollection<IVisualWorldMapNodeEntity> VisualNodes { get; }
		IObservableCollection<IVisualMetaAgentEntity> VisualAgents { get; }
        IObservableCollection<IRebelSquadViewModel> RebelSquadViewModels { get; }

		IObservableValue<IVisualWorldMapNodeEntity> CurrentlyHoveredNode { get; }
		IEntityGroup PlayerBattleTeam { get; }
		IEntityGroup PlayerWorldMapFaction { get; }

		IMultiplayerManager MultiplayerManager { get; }

		IGenericVisualEntity GetGenericVisualEntity(Entity entity);
		IVisualMetaAgentEntity GetMetaAgentVisualEntity(Entity entity);

		/// <summary>
		/// Resting follows the same pattern as actions in IMissionViewModel: each On* call has a
		/// matching event with the same name plus Event.
		/// </summary>
		void OnStartResting();
		event Action OnStartRestingEvent;
		void OnEndResting();
		event Action OnEndRestingEvent;
	}
}
