/*
 * Holds the area-of-interest runtime triggers and is notified when AI entities are removed.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.Trigger
{
	public interface IAreaOfInterestController
	{
		void OnAIEntityRemoved(Entity entity);
		List<RuntimeAreaOfInterestTrigger> RuntimeAreaOfInterestTriggers { get; }
	}
}
