/*
 * Binds a calculation over activity parameters to its presentation record under a runtime id; the
 * constructor passes id, logic and presentation data unchanged to the base class and adds nothing
 * else.
 */
#region Using

using Dalvevio.GameLogic.Calculations;
using Dalvevio.GameLogic.Framework;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

#endregion

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld
{
  public class RuntimeCalculationPresentationData : ARuntimePresentationData
  {
    #region Constructors

    public RuntimeCalculationPresentationData(ulong id, ICalculation<ActivityParameters> logic, IIdentifiable presentationData): base(id, logic,  presentationData)
    {
    }

    #endregion
  }
}
