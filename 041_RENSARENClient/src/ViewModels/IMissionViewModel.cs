/*
 * Defines the mission-level view model. It holds the player's battle characters as character view
 * models, observable UI flags, and the selection, campaign view model, update dispatcher and
 * battle objectives. Visual entities are added and removed through it, and
 * GetBattleCharacterViewModel maps a game entity to its character view model. Each flag is
 * get-only and changed through its matching Set* method, while OnActionStart and OnActionEnd each
 * have an event of the same name for subscribers.
 */
using System;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Visualization;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.Core.Compatibility.Timing;

namespace RENSAREN.Client.ViewModels
{
	/// <summary>
	/// Base interface for all type of Viewmodels of a Mission.
	/// </summary>
	public interface IMissionViewModel : IVisibilityControllableViewModel, IDisposable
	{
		IObservableCollection<ICharacterViewModel> PlayerBattleCharacters { get; }
		IObservableValue<bool> UIDisabled { get; }
		IObservableValue<bool> InActionIsBusy { get; }
		IObservableValue<bool> CinematicScopeEnabled { get; }
		IObservableValue<bool> TutorialWindowOpen { get; }

		ISelection Selection { get; }
		ICampaignViewModel CampaignViewModel { get; }
		IUpdateDispatcher UpdateDispatcher { get; }

		IBattleObjectivesViewModel BattleObjectives { get; }

		void AddEntity(IGenericVisualEntity visualEntity);
		void RemoveEntity(IGenericVisualEntity visualEntity);

		ICharacterViewModel GetBattleCharacterViewModel(Entity entity);

		void OnActionStart();
		void OnActionEnd();
		void SetUIDisabled(bool disabled);
		void SetInActionIsBusy(bool isBusy);
		void SetCinematicScope(bool enabled);
		void SetTutorialWindowOpen(bool isOpen);

		void EndMission(bool hasWon);
		void StartMission();

		event Action OnActionStartEvent;
		event Action OnActionEndEvent;

	    void RemoveAllVisualEntities(int targetId);
	}
}
