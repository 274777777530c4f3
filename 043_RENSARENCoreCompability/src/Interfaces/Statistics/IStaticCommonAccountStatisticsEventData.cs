/*
 * Read-only account and device fields for statistics events, including a ulong login count.
 */
namespace RENSAREN.Core.Compability.Interfaces.Statistics {
	public interface IStaticCommonAccountStatisticsEventData {
		string AccountHash { get; }
		ulong LoginCount { get; }
		string DeviceType { get; }
		string ServerId { get; }
		string Language { get; }
		string AppKeyName { get; }
	}
}
