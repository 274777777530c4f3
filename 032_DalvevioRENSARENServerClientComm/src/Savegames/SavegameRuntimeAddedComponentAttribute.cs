using System;
namespace Dalvevio.RENSAREN.ServerClientCommons.Savegames
{

  /// <summary>
  /// Marks a component as dynamically added at runtime. Will be serialized into the savegame instead of serializing the 
  /// diff.
  /// </summary>
  [AttributeUsage(AttributeTargets.Class)]
  public class SavegameRuntimeAddedComponentAttribute : Attribute
  {
  }
}
