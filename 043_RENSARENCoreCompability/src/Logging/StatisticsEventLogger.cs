/*
 * Holds one static IStatisticsLogger that starts as a NullStatisticsLogger until SetInstance
 * replaces it.
 */
using RENSAREN.Core.Compability.Statistics;

namespace RENSAREN.Core.Compability.Logging
{
  public static class StatisticsEventLogger
  {
    private static IStatisticsLogger sInstance = new NullStatisticsLogger();

    public static void SetInstance(IStatisticsLogger instance)
    {
      // There is no null check, so SetInstance(null) makes Instance return null.
      sInstance = instance;
    }

    public static IStatisticsLogger Instance { get { return sInstance; } }
  }
}
