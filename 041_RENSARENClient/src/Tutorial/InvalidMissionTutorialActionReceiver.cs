/*
 * Receiver whose methods all throw InvalidOperationException, so any mission tutorial action sent
 * to it fails loudly instead of being ignored.
 */
namespace RENSAREN.Client.Tutorial {
	using System;

	using RENSAREN.Client.Interfaces.Tutorial;

	public class InvalidMissionTutorialActionReceiver : IMissionTutorialActionReceiver {
		public void SetAnimationStateInt(ulong characterTemplateId, string parameter, int value) {
			throw new InvalidOperationException();
		}

		public void SetIntroStateInt(string parameter, int value) {
			throw new InvalidOperationException();
		}
	}
}
