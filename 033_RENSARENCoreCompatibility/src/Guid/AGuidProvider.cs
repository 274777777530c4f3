/*
 * Swappable source of GUIDs: code asks Current for new ids, callers or tests can install another
 * provider but never null, and ResetToDefault restores one backed by System.Guid.NewGuid.
 */
using System;

namespace RENSAREN.Core.Compatibility.Guid
{
  public abstract class AGuidProvider
  {
    private static AGuidProvider sCurrent = new DefaultGuidProvider();

    public static AGuidProvider Current
    {
      get
      {
        return AGuidProvider.sCurrent;
      }
      set
      {
        if (value == null)
          throw new ArgumentNullException("value");
        AGuidProvider.sCurrent = value;
      }
    }

    public static void ResetToDefault()
    {
      AGuidProvider.sCurrent = new DefaultGuidProvider();
    }

    public abstract System.Guid NewGuid();
  }
}
