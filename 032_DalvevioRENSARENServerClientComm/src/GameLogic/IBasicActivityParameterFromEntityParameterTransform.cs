/*
 * Derives a BasicActivityParameter from EntityCalculationParameters instead of activity
 * parameters.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic
{
  public interface IBasicActivityParameterFromEntityParameterTransform
  {
    BasicActivityParameter Transform(EntityCalculationParameters entityCalculationParameters);
  }
}
