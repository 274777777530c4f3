/*
 * Binds a condition over activity parameters to its presentation record under a runtime id,
 * passing all three arguments to the base constructor and keeping no state of its own.
 */
#region Using

using Dalvevio.GameLogic.Framework;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

#endregion

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld
{
  public class RuntimeConditionPresentationData : ARuntimePresentationData
  {
    #region Constructors

    public RuntimeConditionPresentationData(ulong id, ICondition<ActivityParameters> logic, IIdentifiable presentationData): base(id, logic, presentationData)
    {
    }

    #endregion
  }
}
