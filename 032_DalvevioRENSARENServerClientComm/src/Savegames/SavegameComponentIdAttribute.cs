/*
 * A marker attribute for fields or properties that carries no data.
 */
using System;
namespace Dalvevio.RENSAREN.ServerClientCommons.Savegames
{
  [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
  public class SavegameComponentIdAttribute : Attribute
  {
  }
}
