/*
 * Exposes two counters: queued queries and delayed queries.
 */
namespace TormeTo.Persistence
{
	public interface IAPPersistence
	{
		int QueuedQueries {
			get;
		}
		int DelayedQueryCount {
			get;
		}
	}
}
