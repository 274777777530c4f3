/*
 * Stores gameworld systems by type and finds them again by type. Add keys a system under its
 * static type T and under every interface T inherits that itself extends IGameworldSystem,
 * overwriting any earlier entry for the same key, and Get needs an exact key match. Enumeration
 * and Dispose walk the dictionary values, so a system stored under several keys is seen once per
 * key.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    public class GameworldSystemsLookup : IDisposable, IEnumerable<IGameworldSystem>
    {
        private readonly Dictionary<Type, IGameworldSystem> mSystems = new Dictionary<Type, IGameworldSystem>();

        public void Dispose()
        {
            foreach (var system in mSystems.Values)
            {
                var disposableSystem = system as IDisposable;
                if (disposableSystem != null)
                    disposableSystem.Dispose();
            }
        }

        public void Add<T>(T system) where T : IGameworldSystem
        {
            RecursiveAddToSystems(typeof(T), new HashSet<Type>(), system);
        }

        public T Get<T>() where T : IGameworldSystem
        {
            IGameworldSystem system;
            if (mSystems.TryGetValue(typeof(T), out system))
                return (T)system;

            // Raised for any type never used as a key, including IGameworldSystem itself, which
            // RecursiveAddToSystems never stores.
            throw new ArgumentException(string.Format("{0}.Get<{1}>(): System not found", "GameworldInstance", typeof(T).Name), "T");
        }
        
        /// <summary>
        /// Example: for class S implementing IFoo, where IFoo extends IGameworldSystem,
        /// Add&lt;S&gt; stores S under both S and IFoo. The visited set stops repeated work on
        /// interfaces reached by more than one path.
        /// </summary>
        private bool RecursiveAddToSystems(Type type, HashSet<Type> alreadyProcessedTypes, IGameworldSystem system)
        {
            if (alreadyProcessedTypes.Contains(type))
                return false;

            alreadyProcessedTypes.Add(type);

            bool implementsGameworldSystemInterface = false;

            foreach (Type @interface in type.GetInterfaces())
            {
                if (@interface == typeof(IGameworldSystem))
                    implementsGameworldSystemInterface = true;
                else
                {
                    if (RecursiveAddToSystems(@interface, alreadyProcessedTypes, system))
                        implementsGameworldSystemInterface = true;
                }
            }

            if (implementsGameworldSystemInterface)
                mSystems[type] = system;

            return implementsGameworldSystemInterface;
        }

        public IEnumerator<IGameworldSystem> GetEnumerator()
        {
            return mSystems.Values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
