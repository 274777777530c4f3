/*
 * Merges several setters into one, so a single transition can drive many parameters. It reports
 * changes if any member does, and Apply and Reset visit every member in list order, unchanged
 * members included. An empty list reports no changes, so its transition finishes in Start.
 */
namespace RENSAREN.UnityCommons.Animation.Parameter
{
		using System.Collections.Generic;
		using System.Linq;
		using Interfaces.Animation;

		public class MultipleAnimationParameterSetter : IAnimationParameterSetter
		{
			public readonly List<IAnimationParameterSetter> Setters;

			public MultipleAnimationParameterSetter (params IAnimationParameterSetter[] setters)
			{
				Setters = setters.ToList ();
			}

			public bool HasChanges
			{
				get { return Setters.Any (s => s.HasChanges); }
			}

			public void Apply ()
			{
				foreach (var setter in Setters)
					setter.Apply ();
			}

			public void Reset ()
			{
				foreach (var setter in Setters)
					setter.Reset ();
			}

			public override string ToString ()
			{
				return string.Concat (Setters.Select (s => s.ToString ()).ToArray ());
			}
		}
}
