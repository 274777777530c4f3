/*
 * Component with no data; Instantiate returns a new empty instance, and the constructor is marked
 * as used implicitly so it is not flagged as unused.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using RENSAREN.Core.Compatibility.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    public class SilentKillerComponent : IInstantiableComponent
    {
        [UsedImplicitly]
        public SilentKillerComponent()
        {
        }

        public object Instantiate()
        {
            return new SilentKillerComponent();
        }
    }
}
