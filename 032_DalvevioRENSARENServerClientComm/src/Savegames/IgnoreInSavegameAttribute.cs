using System;
namespace Dalvevio.RENSAREN.ServerClientCommons.Savegames
{
  /// <summary>
  /// Marks a property or field as non-serializable into the savegame.
  /// </summary>
  [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
  public class IgnoreInSavegameAttribute : Attribute
  {
  }

}
