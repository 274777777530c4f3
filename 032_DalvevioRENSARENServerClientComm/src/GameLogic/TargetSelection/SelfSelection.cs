/*
 * Target selection that adds the activity's source as its own target. ApplyTo requires the source
 * to have a position component. It can also require that the targeted cell is the source's own
 * cell. It then checks TargetSelectionCondition before adding the source.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TargetSelection;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using FullSerializer;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TargetSelection
{
	public class SelfSelection : ASourceCalculation, IActivityTargetSelection
	{
		public bool NeedsHoverOverSelf { get; set; } = true;

		public bool AddSelfToTargets { get; set; } = true;

		public IEntityCondition TargetSelectionCondition { get; set; }

		private static SelfSelection sInstance;
		/// <summary>
		/// Created lazily on first access and shared after that, using the default property values.
		/// </summary>
		public static SelfSelection Instance => sInstance ?? (sInstance = new SelfSelection());

		[UsedImplicitly]
		public SelfSelection()
		{
			TargetSelectionCondition = new TrueCondition();
		}

		[fsIgnore]
		public ActivitySelectionType SelectionType => ActivitySelectionType.Self;

		public override void ApplyTo(ActivityParameters activityContext)
		{
			if (!activityContext.Source.TryGetComponent(out IPositionComponent position))
				return;

			bool targetPositionMatches = true;
			if (NeedsHoverOverSelf)
			{
				// With NeedsHoverOverSelf set, the target position must equal the source's grid
				// position, for example when the player points at the cell the source stands on.
				targetPositionMatches = activityContext.TargetPosition == position.GridPosition;
			}

			if (targetPositionMatches)
			{
				if (TargetSelectionCondition != null)
				{
					if (!TargetSelectionCondition.IsFulfilledBy(new EntityCalculationParameters(activityContext.Source, activityContext)))
						return;
				}

				if (AddSelfToTargets)
				{
					activityContext.AddTarget(activityContext.Source);
				}
			}
		}
	}
}
