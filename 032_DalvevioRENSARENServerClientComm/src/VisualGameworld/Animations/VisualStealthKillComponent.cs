/*
 * Component holding one stealth kill type number; Instantiate returns a new component with the
 * same number, which starts at 0 if never set.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using RENSAREN.Core.Compatibility.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.Animations {
	public class VisualStealthKillComponent : IInstantiableComponent {
		
		[IgnoreInSavegame]
		public int StealthKillType { get; set;}

		public object Instantiate() {
			return new VisualStealthKillComponent () {
				StealthKillType = StealthKillType
			};
		}
	}
}
