/*
 * Applies an animator change by passing itself to an executor.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.Animations
{
	public interface IAnimatorChange
	{
		void ExecuteOn(IAnimatorChangeExecutor executor);
	}
}
