/*
 * Declares one Execute overload for each animator change type.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.Animations
{
	public interface IAnimatorChangeExecutor
	{
		/// <summary>
		/// The ExecuteOn method of IAnimatorChange lets each change choose the overload for its own
		/// type without casts; a new change type needs a new overload here.
		/// </summary>
		void Execute(AnimatorParameterChangeFloat floatChange);

		void Execute(AnimatorParameterChangeBool boolChange);

		void Execute(AnimatorParameterChangeTrigger trigger);

		void Execute(AnimatorLayerWeightChange layerWeightChange);

		void Execute(AnimatorParameterChangeInt intChange);
	}
}
