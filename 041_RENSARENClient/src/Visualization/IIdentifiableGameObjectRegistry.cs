/*
 * Registers game objects and identifiable components under a string guid and exposes each kind
 * through a read-only lookup. Destroy takes the same guid.
 */
using System.Collections.Generic;
using Dalvevio.Core.Unity.Interfaces;
using RENSAREN.UnityCommons.UniqueComponentIdentifiers;

namespace RENSAREN.Client.Visualization
{
    public interface IIdentifiableGameObjectRegistry
    {
        ILookup<string, IIdentifiableComponent> Components { get; }
        ILookup<string, IGameObject> GameObjects { get; }

        void Add(string guid, IGameObject gameObject);
        void Add(string guid, IIdentifiableComponent component);
        void Destroy(string guid);
    }

    /// <summary>
    /// This ILookup is the namespace's own two-member interface, not System.Linq.ILookup. Its
    /// indexer returns a single value per key.
    /// </summary>
    public interface ILookup<TKey, TValue>
    {
        IEnumerable<TValue> Values { get; }
        TValue this[TKey key] { get; }
    }
}
