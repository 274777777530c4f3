/*
 * Holds an integer parameter at a value only for the length of a transition: Apply writes the
 * value, and Reset writes 0. Since HasChanges compares against the current value, a value of 0 on
 * a parameter already at 0 ends the transition at once.
 */
namespace RENSAREN.UnityCommons.Animation.Parameter
{
		using Interfaces.Animation;
		using Interfaces.Animation.Parameter;

		public class MomentaryAnimationParameterSetter : IAnimationParameterSetter
		{
			private readonly IModifyableAnimationParameter mParameter;
			private readonly int mValue;

			public MomentaryAnimationParameterSetter (IModifyableAnimationParameter parameter, int value)
			{
				mParameter = parameter;
				mValue = value;
			}

			public bool HasChanges
			{
				get { return mParameter.IntValue != mValue; }
			}

			public void Apply ()
			{
				mParameter.IntValue = mValue;
			}

			public void Reset ()
			{
				mParameter.IntValue = 0;
			}

			public override string ToString ()
			{
				return string.Format ("[Momentary setter for {0} : {1}]", mParameter.Name, mValue);
			}
		}
}
