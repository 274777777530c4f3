/*
 * Provides the instantiable components that exist at runtime, as a List.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    public interface IRuntimeComponentsProvider
    {
        List<IInstantiableComponent> RuntimeComponents { get; }
    }
}
