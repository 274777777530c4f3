/*
 * Writes an integer value to a parameter and leaves it there: Reset does nothing, so unlike the
 * momentary setter the value outlasts the transition. When the parameter already holds the value,
 * HasChanges is false and the transition ends at once.
 */
namespace RENSAREN.UnityCommons.Animation.Parameter
{
		using Interfaces.Animation;
		using Interfaces.Animation.Parameter;

		public struct PersistentAnimationParameterSetter : IAnimationParameterSetter
		{
			private readonly IModifyableAnimationParameter mParameter;
			private readonly int mValue;

			public PersistentAnimationParameterSetter (IModifyableAnimationParameter parameter, int value)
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
			}

			public override string ToString ()
			{
				return string.Format ("[Persistent setter for {0} : {1}]", mParameter.Name, mValue);
			}
		}
}
