using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Leagues;

namespace RENSAREN.Client.UserInterface.Observables
{
    /// <summary>
    /// Observable variable of a league tier, such as the player's current one; null until known. A closed type of its own, so bindings and fields need no
    /// generic instantiation of ObservableVariable; ValueChanged fires only when the value changes.
    /// </summary>
    public class ObservableLeagueTier : ObservableVariable<LeagueTier>
    {
        public ObservableLeagueTier()
        {
        }

        public ObservableLeagueTier(LeagueTier value) : base(value)
        {
        }
    }
}
