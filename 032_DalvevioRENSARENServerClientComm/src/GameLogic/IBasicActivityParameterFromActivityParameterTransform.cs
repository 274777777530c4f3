/*
 * Derives a BasicActivityParameter from a full ActivityParameters object.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic
{
  public interface IBasicActivityParameterFromActivityParameterTransform
  {
    BasicActivityParameter Transform(ActivityParameters activityParameters);
  }
}
