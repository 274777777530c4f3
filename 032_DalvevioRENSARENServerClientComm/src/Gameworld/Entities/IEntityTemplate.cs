/*
 * A template with an Id and typed component lookup. It enumerates both IInstantiableComponent and
 * IComponent, so a foreach over it must first cast it to one of those.
 */
using System.Collections;
using System.Collections.Generic;
using RENSAREN.Core.Compatibility.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities
{
    public interface IEntityTemplate : IEnumerable<IInstantiableComponent>, IEnumerable<IComponent>
    {
        int Id { get; }

        T GetComponent<T>();

        bool HasComponent<T>();

        IEntityTemplate AddReferenceToSelf();
    }
}
