/*
 * Binds an attacker effect to its presentation record under a runtime id, passing all three
 * arguments unchanged to the base constructor; the class adds no state or behaviour of its own.
 */
#region Using

using Dalvevio.GameLogic.Effects;
using Dalvevio.GameLogic.Framework;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

#endregion

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld
{
  public class RuntimeAttackerEffectPresentationData : ARuntimePresentationData
  {
    #region Constructors

    public RuntimeAttackerEffectPresentationData(ulong id, IEffect<ActivityParameters> effect, IIdentifiable presentationData): base(id, effect, presentationData)
    {
    }

    #endregion
  }
}
