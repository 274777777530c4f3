/*
 * Mirrors chosen parameters from a Source Animator onto a Target Animator every frame. Each name
 * in the four per-type lists is copied with the getter and setter for its type. Awake checks both
 * references first, and when Target is not assigned it falls back to an Animator on the same
 * GameObject.
 */
namespace RENSAREN.UnityCommons.Animation
{
		using System.Collections.Generic;
		using Core.Compability.Logging;
		using UnityEngine;

		public class AnimatorSynchroniser : MonoBehaviour
		{
			public Animator Source;
			public Animator Target;

			public List<string> BooleanParameters, FloatParameters, IntParameters, VectorParameters;

			public void Awake ()
			{
				if (Source == null) {
					Logger.Error ("No source animator specified for {0}", name);
					Destroy (this);
				}
				if (Target == null) {
					Target = GetComponent<Animator> ();
					if (Target == null) {
						Logger.Error ("No target animator specified or found for {0}", name);
						Destroy (this);
					}
				}
			}

			public void Update ()
			{
				// Each name is read and written with the same type, so it should name a parameter
				// of that type on both animators.
				for (int i = 0; i < BooleanParameters.Count; i++)
					Target.SetBool (BooleanParameters[i], Source.GetBool (BooleanParameters[i]));
				for (int i = 0; i < FloatParameters.Count; i++)
					Target.SetFloat (FloatParameters[i], Source.GetFloat (FloatParameters[i]));
				for (int i = 0; i < IntParameters.Count; i++)
					Target.SetInteger (IntParameters[i], Source.GetInteger (IntParameters[i]));
				for (int i = 0; i < VectorParameters.Count; i++)
					Target.SetVector (VectorParameters[i], Source.GetVector (VectorParameters[i]));
			}
		}
}
