/*
 * Registry contract keyed by integer entity id, where one id can hold several visual entities.
 * GetAllVisualEntitiesFor returns all of them, and RemoveAllVisualEntity drops them together. Get,
 * TryGet, ExistsAs, RemoveVisualEntity and OfType select by class type. Lookup maps a Unity
 * controller back to its visual entity, and the registry is disposable and snapshotable.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Core.Compatibility;
using RENSAREN.UnityCommons.Animation;
using System;
using System.Collections.Generic;
namespace RENSAREN.Client.Visualization.Agents
{
    public interface IVisualEntityRegistry : IDisposable, ISnapshotable<VisualEntityRegistrySnapshot>
    {
        T Get<T>(int entityId) where T : class;
        bool TryGet<T>(int entityId, out T entity) where T : class;
        IVisualEntity Lookup(IUnityEntityController controller);
        bool Exists(int entityId);
        bool ExistsAs<T>(int entityId) where T : class;
        void AddVisualEntity<T>(T visualEntity)
            where T : class, IGenericVisualEntity;
        void RemoveVisualEntity<T>(int entityId)
            where T : class, IGenericVisualEntity;
        void RemoveAllVisualEntity(int entityId);
        IEnumerable<T> OfType<T>();
        bool Contains(IGenericVisualEntity visualEntity);
        IEnumerable<IGenericVisualEntity> GetAllVisualEntitiesFor(int entityId);
    }
}
