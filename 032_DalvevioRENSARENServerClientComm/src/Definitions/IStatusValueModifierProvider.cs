/*
 * Contract for objects carrying a settable array of StatusValueModifier entries.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;

namespace Dalvevio.RENSAREN.ServerClientCommons.Definitions
{
  public interface IStatusValueModifierProvider
  {
    StatusValueModifier[] StatusValueModifiers { get; set; }
  }
}
