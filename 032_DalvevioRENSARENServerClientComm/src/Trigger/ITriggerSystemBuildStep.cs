/*
 * Performs one build step on a trigger system.
 */
using Dalvevio.Events;

namespace Dalvevio.RENSAREN.ServerClientCommons.Trigger
{
	public interface ITriggerSystemBuildStep
	{
		void Execute(ITriggerSystem triggerSystem);
	}
}
