/*
 * State component variant; Instantiate gives the clone its own Transitions array but hands over
 * the same States object, so changes to States show in both.
 */
using System.Linq;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    public class NakedStateComponent : StateComponent
    {
        [UsedImplicitly]
        public NakedStateComponent()
        {
        }

        public override object Instantiate()
        {
            return new NakedStateComponent()
            {
                States = States != null ? States : null,
                Transitions = Transitions != null ? Transitions.ToArray() : null,
                InitialStateId = InitialStateId
            };
        }
    }
}
