using UnityEngine;

namespace RENSAREN.Content.Effects
{
	/// <summary>
	/// The butcher's hook, on the "anchor_hook" anchor. A shot flies it from where it hangs to the
	/// target in duration seconds and leaves it stuck there, following the target; a recall flies
	/// it back to its resting place and turns the component off. The effect handed to shoot or
	/// recall is finished when the hook arrives.
	/// </summary>
	public class ButcherHarpoon : MonoBehaviour
	{
		public enum ButcherHarpoonPhase
		{
			idle,
			shooting,
			stuck,
			recalling
		}

		public Transform target;
		public float duration;
		public ButcherHarpoonPhase phase = ButcherHarpoonPhase.idle;

		private BaseEffect mEffect;
		private bool mRestStored;
		private Vector3 mRestLocalPosition;
		private Vector3 mFlightStart;
		private float mFlightTime;

		public void shoot(BaseEffect effect)
		{
			StartFlight(effect, ButcherHarpoonPhase.shooting);
		}

		public void recall(BaseEffect effect)
		{
			StartFlight(effect, ButcherHarpoonPhase.recalling);
		}

		/// <summary>
		/// The resting place is taken, relative to the parent, before the first flight, so the
		/// hook comes back to it however the character has moved meanwhile.
		/// </summary>
		private void StartFlight(BaseEffect effect, ButcherHarpoonPhase flightPhase)
		{
			if (!mRestStored)
			{
				mRestLocalPosition = transform.localPosition;
				mRestStored = true;
			}

			mEffect = effect;
			mFlightStart = transform.position;
			mFlightTime = 0f;
			phase = flightPhase;
		}

		private void Update()
		{
			switch (phase)
			{
				case ButcherHarpoonPhase.shooting:
					// Without a target the hook sticks where it is.
					Fly(target != null ? target.position : mFlightStart, ButcherHarpoonPhase.stuck);
					break;

				case ButcherHarpoonPhase.stuck:
					if (target != null)
						transform.position = target.position;
					break;

				case ButcherHarpoonPhase.recalling:
					Fly(RestPosition, ButcherHarpoonPhase.idle);
					if (phase == ButcherHarpoonPhase.idle)
					{
						transform.localPosition = mRestLocalPosition;
						enabled = false;
					}
					break;
			}
		}

		/// <summary>
		/// Moves the hook along the straight line from where the flight began; a duration of zero
		/// or less arrives in the first frame.
		/// </summary>
		private void Fly(Vector3 destination, ButcherHarpoonPhase arrivalPhase)
		{
			mFlightTime += Time.deltaTime;
			float progress = duration > 0f ? Mathf.Clamp01(mFlightTime / duration) : 1f;
			transform.position = Vector3.Lerp(mFlightStart, destination, progress);

			if (progress < 1f)
				return;

			phase = arrivalPhase;
			BaseEffect effect = mEffect;
			mEffect = null;
			if (effect != null)
				effect.FinishFromHelper();
		}

		private Vector3 RestPosition
		{
			get { return transform.parent != null ? transform.parent.TransformPoint(mRestLocalPosition) : mRestLocalPosition; }
		}
	}
}
