/*
 * Wraps a gameworld entity as an observable team member record that UI can bind to. Health and
 * action counts come straight from the visual state component, while name, selection,
 * selectability, death and controller flags are held here and recomputed by Update. The
 * constructor calls Update once with the initial selection flag. Selecting and the controller
 * check go through the ISelection passed in.
 */
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Mission.State;
using RENSAREN.Client.Visualization;

namespace RENSAREN.Client.Selection
{
	public class TeamEntity : ITeamEntity
	{
		/// <summary>
		/// Selection service used both to ask who controls the entity and to request its selection.
		/// </summary>
		private readonly ISelection mSelection;
		private readonly ObservableBool mIsControlledByMyPlayer = new ObservableBool();
		private readonly ObservableBool mIsDead = new ObservableBool();
		private readonly ObservableString mName = new ObservableString();
		private readonly ObservableBool mSelectable = new ObservableBool();
		private readonly ObservableBool mSelected = new ObservableBool();
		/// <summary>
		/// The health and action properties return this component's observables directly, so bound
		/// views follow its changes without Update being called.
		/// </summary>
		private readonly ICharacterVisualStateComponent mVisualStateComponent;

		public TeamEntity(ICharacterVisualStateComponent visualStateComponent, ISelection selection, Entity entity, string displayName, bool isSelected = false)
		{
			mName.Value = displayName;
			mVisualStateComponent = visualStateComponent;
			mSelection = selection;
			Entity = entity;

			// Runs last because Update reads Entity, mSelection and mVisualStateComponent, which
			// must all be assigned first.
			Update(isSelected);
		}

		#region ITeamEntity Members

		public Entity Entity { get; private set; }

		public IObservableValue<int> StandardActions
		{
			get { return mVisualStateComponent.StandardActions; }
		}

		public IObservableValue<int> MovementActions
		{
			get { return mVisualStateComponent.MovementActions; }
		}

		public IObservableValue<string> Name
		{
			get { return mName; }
		}

		public IObservableValue<bool> Selectable
		{
			get { return mSelectable; }
		}

		public IObservableValue<bool> IsControlledByMyPlayer
		{
			get { return mIsControlledByMyPlayer; }
		}

		public IObservableValue<int> Health
		{
			get { return mVisualStateComponent.CurrentHealth; }
		}

		public IObservableValue<int> MaxHealth
		{
			get { return mVisualStateComponent.MaximumHealth; }
		}

		public IObservableValue<bool> Selected
		{
			get { return mSelected; }
		}

		public IObservableValue<bool> IsDead
		{
			get { return mIsDead; }
		}

		/// <summary>
		/// When the team entity is dead or dying, it's not selectable
		/// Also when team entity has no action points left, it's not selectable
		/// Lastly, it's also not selectable when it has just been selected
		/// </summary>
		public void Update(bool isSelected)
		{
			mSelected.Value = isSelected;

			// The controller flag is refreshed on every Update, before selectability is decided.
			ReEvauluateIsControlledByMyPlayer();
			HealthStateComponent healthStateComponent = Entity.GetComponent<HealthStateComponent>();
			ConsciousnessStateComponent consciousnessStateComponent = Entity.GetComponent<ConsciousnessStateComponent>();
			// A dead health state counts as dead; an entity without it falls through to the action
			// point check.
			if (Entity.IsAgentDead())
			{
				mSelectable.Value = false;
				mIsDead.Value = true;
			}
			else if (mVisualStateComponent.StandardActions.Value <= 0)
			{
				// Reached only for a living entity: with zero or fewer standard actions, for
				// example 0, it is unselectable whatever isSelected is.
				mSelectable.Value = false;
			}
			else
			{
				// A living entity with actions left is selectable only while not selected, so
				// isSelected true gives false and false gives true.
				mSelectable.Value = !isSelected;
			}
		}

		public void ReEvauluateIsControlledByMyPlayer()
		{
			mIsControlledByMyPlayer.Value = mSelection.IsControlledByMyPlayer(Entity);
		}

		public void Select()
		{
			mSelection.SelectAgentByEntityId(Entity.Id, false);
		}

		#endregion
	}
}
