/*
 * Default provider that returns a fresh random GUID from System.Guid.NewGuid on each call.
 */
using System;

namespace RENSAREN.Core.Compatibility.Guid
{
  public class DefaultGuidProvider : AGuidProvider
  {
    public override System.Guid NewGuid()
    {
      return System.Guid.NewGuid();
    }
  }
}
