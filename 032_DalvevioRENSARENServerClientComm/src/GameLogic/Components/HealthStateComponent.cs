using System.Linq;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    /// <summary>
    /// The health state of an agent (healthy, wounded, at death's door...). ChanceOfDeath, from 0
    /// to 1, is the chance that an agent at death's door dies when it is rolled.
    /// </summary>
    public class HealthStateComponent : StateComponent
    {
        public float ChanceOfDeath { get; set; }

        public HealthStateComponent ()
        {
        }

        public override object Instantiate ()
        {
            // States is shared by reference while Transitions gets a new array holding the same
            // transition objects.
            return new HealthStateComponent
            {
                States = States != null ? States : null,
                Transitions = Transitions != null ? Transitions.ToArray () : null,
                InitialStateId = InitialStateId,
                ChanceOfDeath = ChanceOfDeath
            };
        }
    }
}
