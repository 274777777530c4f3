/*
 * Base for event-listening stat trackers; keeps the platform that records stat increases.
 */
using Dalvevio.Events;
using Dalvevio.Platform;

namespace RENSAREN.Client.Stats
{
	public abstract class AnStat : IEventSystemInterest
	{
		protected IPlatform mPlatform;

		public AnStat(IPlatform platform)
		{
			mPlatform = platform;
		}
	}
}
