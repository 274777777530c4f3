/*
 * Fires an animator trigger parameter as a one-step change: Start applies it, runs the callback
 * and returns true, so the change completes at once, and Update only reports it as finished.
 */
using System;
using Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.Animations;
using Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.Animations.Parameters;

namespace RENSAREN.UnityCommons.Animation.Changes
{
	public class TriggerAnimatorTrigger : IUnityCharacterControllerChange
	{
		private readonly AnimatorParameterTrigger mTrigger;

		public TriggerAnimatorTrigger(AnimatorParameterTrigger trigger)
		{
			mTrigger = trigger;
		}

		public bool Start(AnUnityEntityController characterController, Action onFinished = null)
		{
			characterController.AnimatorController.ApplyChange(new AnimatorParameterChangeTrigger(mTrigger));
			onFinished?.Invoke();
			return true;
		}

		public bool Update(float deltaTime)
		{
			// Nothing to advance, so always finished.
			return true;
		}
	}
}
