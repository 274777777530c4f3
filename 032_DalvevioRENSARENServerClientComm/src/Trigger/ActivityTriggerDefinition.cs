/*
 * Describes one activity trigger: an optional team, the turn phases it applies to, a condition
 * over RuntimeTriggerContext, an activity number with its context, start and reuse flags, a grid
 * position, an orientation and an id. The constructor sets defaults, so a new definition with no
 * properties assigned allows every phase and uses an always-true condition.
 */
using System;
using Dalvevio.GameLogic.Conditions;
using Dalvevio.GameLogic.Framework;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using RENSAREN.Core.Compatibility.Serialization;

namespace Dalvevio.RENSAREN.ServerClientCommons.Trigger {
	public class ActivityTriggerDefinition : ITriggerDefinition {


		public int? OwnTeamId { get; set; }

		public TurnPhase[] Phases { get; set; }

		public ICondition<RuntimeTriggerContext> Condition { get; set; }

		public int Activity { get; set; }

		public ITriggerActivityContext ActivityContext { get; set; }

		public ActivityTriggerDefinition() {
			Id = String.Empty;
			SuspendedOnStart = false;
			OneShotTrigger = false;
			// Enum.GetValues lists each TurnPhase value, so by default no phase is excluded.
			Phases = (TurnPhase[])Enum.GetValues(typeof(TurnPhase));
			Condition = TrueCondition<RuntimeTriggerContext>.Instance;
			ActivityContext = NullTriggerActivityContext.Instance;
		}


		public bool SuspendedOnStart { get; set; }
		public bool OneShotTrigger { get; set; }
		public bool SuspendOnReactivate { get; set; }
		public SerializableIntVector2 Position { get; set; }
		public SerializableVector3 Orientation { get; set; }
		public string Id { get; set; }
	}
}
