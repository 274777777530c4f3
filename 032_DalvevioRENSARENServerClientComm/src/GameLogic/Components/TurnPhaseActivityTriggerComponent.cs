using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using FullSerializer;
using RENSAREN.Core.Compatibility.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components {

	/// <summary>
	/// Checks every certain turns whether the specified phase is right now and if it is, then the given activities will be triggered.
	/// </summary>
	public class TurnPhaseActivityTriggerComponent : IInstantiableComponent {
		[IgnoreInSavegame]
		public TurnPhase TurnPhase { get; set; }
		[IgnoreInSavegame]
		public int TickInterval { get; set; }

		[IncludeInSavegame] [fsIgnore]
		public int CurrentTickCount { get; set; } = 0;

		[IgnoreInSavegame]
		public Activity[] Activities { get; set; } = null;

		[UsedImplicitly]
		public TurnPhaseActivityTriggerComponent() {}

		/// <summary>
		/// The tick count restarts at 0 in the new instance, and the Activities array is shared
		/// with the template.
		/// </summary>
		public object Instantiate() {
			return new TurnPhaseActivityTriggerComponent {
				TurnPhase = TurnPhase,
				TickInterval = TickInterval,
				Activities = Activities
			};
		}

		/// <summary>
		/// Returns true on every TickInterval-th call and restarts the count. For example, an
		/// interval of 3 fires on calls 3, 6 and 9. An interval of 0 or 1 fires on every call.
		/// </summary>
		public bool Tick() {
			++CurrentTickCount;
			if ( CurrentTickCount >= TickInterval ) {
				CurrentTickCount = 0;
				return true;
			}
			return false;
		}
	}
}
