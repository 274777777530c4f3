/*
 * Activates, deactivates or toggles Target and finishes at once. Toggle flips the object's own
 * active flag, not its state in the hierarchy, and a null Target only finishes.
 */
using UnityEngine;

namespace RENSAREN.UnityCommons.Effects {
	public class SetGameobjectStateEffect : AVisualEffect {
		public enum States {
			Active,
			Deactivate,
			Toggle
		};

		public GameObject Target;
		public States State;

		protected override void Execute() {
			if (Target != null) {
				switch (State) {
					case States.Active:
						Target.SetActive(true);
						break;
					case States.Deactivate:
						Target.SetActive(false);
						break;
					case States.Toggle:
						Target.SetActive(!Target.activeSelf);
						break;
				}
			}

			FinishEffect();
		}
	}
}
