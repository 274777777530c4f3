/*
 * Holds the animation state of one floating label. Each Update call sets the label's alpha from
 * AlphaCurve, scales it relative to its font size, and moves it in a straight line from
 * StartOffset towards MovementDirection. It then advances Time.
 */
using UnityEngine;


namespace Dalvevio.Unity.Implementations.Adaptions.FloatingText
{
	public class FloatingTextEntry
	{
		public UILabel Label { get; internal set; }
		public float Time { get; set; }
		public float StartScaling { get; set; }
		public float Scaling { get; set; }
		public Vector3 StartOffset { get; set; }
		public Vector3 MovementDirection { get; set; }
		public float Duration { get; set; }
		public string Text { get; set; }
		public AnimationCurve AlphaCurve { get; set; }

		public FloatingTextEntry()
		{
			Time = 0f;
			StartScaling = .5f;
			Scaling = 1f;
			MovementDirection = Vector3.up * 20f;
			Duration = 2f;

			// The fade runs from time 1 to time 3, which goes past the default Duration of 2.
			AlphaCurve = new AnimationCurve(new Keyframe(1f, 1f), new Keyframe(3f, 0f));
		}

		public void Update(float deltaTime)
		{
			Label.alpha = AlphaCurve.Evaluate(Time);
			// Time is read before it is advanced, so the first frame uses 0. Example: font size 20
			// at Time 1 of Duration 2 gives 20 * (0.5 + 0.5 * 1 / 2) = 15.
			float targetScaling = Label.font.size * (StartScaling + (Scaling - StartScaling) * Time / Duration);
			Label.cachedTransform.localScale = new Vector3(targetScaling, targetScaling, 1f);
			Label.cachedTransform.localPosition = StartOffset + (MovementDirection - StartOffset) * Time / Duration;

			Time += deltaTime;
		}
	}
}
