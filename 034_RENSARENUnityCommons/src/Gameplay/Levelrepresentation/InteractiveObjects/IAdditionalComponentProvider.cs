/*
 * Provides an additional component for an interactive object by creating an
 * IInstantiableComponent.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;

namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation.InteractiveObjects {
    public interface IAdditionalComponentProvider {
        IInstantiableComponent CreateComponent();
    }
}
