/*
 * Component with no data; Instantiate returns a fresh empty instance, so copies carry no state.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using RENSAREN.Core.Compatibility.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    public class CameraDoesNotFollowComponent : IInstantiableComponent
    {
        public object Instantiate()
        {
            return new CameraDoesNotFollowComponent();
        }
    }
}
