/*
 * Do-nothing trigger target: firing and disposing have no effect, and it accepts no trigger id.
 */
using RENSAREN.Core.Compability.Interfaces.Trigger;

namespace RENSAREN.Content.Utilities
{
	public class NullTriggerable : ITriggerableElement
	{
		public void Dispose() { }

		public void Fire(ulong triggerId) { }

		public bool DoesAccept(ulong triggerId)
		{
			return false;
		}
	}
}
