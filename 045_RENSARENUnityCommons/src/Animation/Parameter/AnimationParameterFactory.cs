/*
 * Creates a new AnimationParameter for a name, bound to whatever Animator the target exposes at
 * the moment of the call; MecanimManager caches the result.
 */
namespace RENSAREN.UnityCommons.Animation.Parameter
{
		using Interfaces.Animation;
		using Interfaces.Animation.Parameter;

		public class AnimationParameterFactory : IAnimationParameterFactory
		{
			private readonly IAnimateable mTarget;

			public AnimationParameterFactory (IAnimateable target)
			{
				mTarget = target;
			}


			public IModifyableAnimationParameter Create (string name)
			{
				return new AnimationParameter (mTarget.Animator, name);
			}
		}
}
