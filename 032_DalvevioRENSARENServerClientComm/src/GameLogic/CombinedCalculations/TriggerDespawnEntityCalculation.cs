/*
 * Despawns every entity whose gameplay properties carry the character id taken from the trigger
 * context, and records the visual feedback for it. ApplyTo must run first: it stores the character
 * id and registers this object as a source result. ApplyLogicStateChanges then finds the matching
 * entities, despawns them and deactivates their position components, each pass inside its own
 * collector so the visualization queues produced by those changes are captured in that order.
 * CreateVisualizationItem reads the entity list and captured queue stored by
 * ApplyLogicStateChanges, so it only works after that call.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.GameLogic;
using Dalvevio.GameLogic.Framework;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TriggerActivity;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback;
using FullSerializer;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.CombinedCalculations
{
	public class TriggerDespawnEntityCalculation
		: ASourceCalculation, ICalculationResult
	{
		/// <summary>
		/// Declares CharacterId as the one entry the trigger context must supply; fsIgnore keeps
		/// this computed list out of FullSerializer output.
		/// </summary>
		[fsIgnore]
		public override IEnumerable<string> RequiredContextEntries
		{
			get
			{
				yield return (string)ContextEntries.CharacterId;
			}
		}

		/// <summary>
		/// Filled by ApplyLogicStateChanges and reused by CreateVisualizationItem, so both see the
		/// same entities even if the world changes in between.
		/// </summary>
		private List<Entity> mAllEntitiesWithCharacterId;
		private string mCharacterId;
		private IVisualizationQueue mVisualizationItem;

		[UsedImplicitly]
		public TriggerDespawnEntityCalculation()
		{

		}

		public LogicStateResult ApplyLogicStateChanges(
			EntitySystem entitySystem,
			IGameworldInstance gameworldInstance
		)
		{
			// Entities without a GameplayPropertiesComponent are skipped. The comparison is
			// ordinal string equality, so a null id matches only entities whose CharacterId is
			// also null.
			mAllEntitiesWithCharacterId = entitySystem
				.GetAllEntities()
				.Where(
					e =>
					{
						GameplayPropertiesComponent gameplayPropertiesComponent;
						return entitySystem.TryGetComponent(
							e,
							out gameplayPropertiesComponent
						) && gameplayPropertiesComponent.CharacterId == mCharacterId;
					}
				)
				.ToList();

			// Collect visualization items 
			using (
				var despawnCollector = new VisualizationItemCollector(gameworldInstance)
			)
			{
				foreach (var entity in mAllEntitiesWithCharacterId)
				{
					DespawnHelper.DespawnEntity(
						entity,
						gameworldInstance
					);
				}

				// Fetched before the collector is disposed, so the queue holds only the items
				// raised by the despawn calls above.
				mVisualizationItem = despawnCollector.FetchVisualizationQueue();
			}

			// Collect visualization items 
			using (
				var deactivationCollector = new VisualizationItemCollector(gameworldInstance)
			)
			{
				// Deactivate entities to remove unity game objects
				foreach (var entity in mAllEntitiesWithCharacterId)
				{
					gameworldInstance.MetaSystemsContext.EntitySystem
						.DeactivateComponents<IPositionComponent>(
							entity
						);
				}

				// If the despawn pass gave no queue, a fresh one is made so the deactivation items
				// still have somewhere to go.
				if (mVisualizationItem == null)
				{
					mVisualizationItem = new VisualizationQueue();
				}
				mVisualizationItem
					.Enqueue(deactivationCollector.FetchVisualizationQueue());
			}

			return LogicStateResult.Continue;
		}

		public IVisualizationItem CreateVisualizationItem(
			IVisualizationItemFactory visualizationItemFactory
		)
		{
			// No matching entities means no visualization at all, rather than an empty queue.
			if (!mAllEntitiesWithCharacterId.Any())
			{
				return null;
			}
			// Create despawn visualization item
			var visualizationQueue = new VisualizationQueue();

			foreach (var entity in mAllEntitiesWithCharacterId)
			{
				visualizationQueue.Then(
					DespawnHelper.CreateDespawnVisualizationItems(
						visualizationItemFactory,
						entity
					)
				);
			}
			// Per-entity despawn items play first, then the captured queue: despawn feedback
			// followed by deactivation feedback.
			visualizationQueue.Then(mVisualizationItem);

			return visualizationQueue;
		}

		public override void ApplyTo(ActivityParameters activityContext)
		{
			// The id is stored here and used as the filter later in ApplyLogicStateChanges.
			mCharacterId = activityContext
				.SourceWorkspace
				.TriggerActivityContext
				.GetString(ContextEntries.CharacterId);

			activityContext.ResultBuilder.AddSourceResult(this);
		}
	}
}
