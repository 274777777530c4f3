using Dalvevio.GameLogic.Framework;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;

namespace Dalvevio.RENSAREN.ServerClientCommons
{
  /// <summary>
  /// A condition checked once against the source of an activity.
  /// </summary>
  public interface ISourceCondition : ICondition<ActivityParameters>
  {
  }
}
