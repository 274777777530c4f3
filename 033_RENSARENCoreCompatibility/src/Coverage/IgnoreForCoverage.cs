using System;

namespace RENSAREN.Core.Compatibility.Coverage
{
  /// <summary>
  /// Makro to ignore code parts/classes for 'EazyCover'
  /// </summary>
  [AttributeUsage(AttributeTargets.All)]
  public sealed class IgnoreForCoverage : Attribute
  {
  }
}
