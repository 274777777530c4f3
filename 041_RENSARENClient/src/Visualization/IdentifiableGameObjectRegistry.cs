/*
 * Registry of scene objects and components keyed by their string id. They are kept in two separate
 * lookups, so the same id may appear once among game objects and once among components.
 * CreateFromCurrentScene fills the registry by scanning for identifier components and can
 * deactivate chosen objects. Destroy removes a game object entry and destroys the engine object
 * immediately.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Core.Unity;
using Dalvevio.Core.Unity.Interfaces;
using RENSAREN.UnityCommons;
using RENSAREN.UnityCommons.UniqueComponentIdentifiers;
using RENSAREN.Core.Compatibility.Logging;
using UnityEngine;

namespace RENSAREN.Client.Visualization
{
    public class IdentifiableGameObjectRegistry : IIdentifiableGameObjectRegistry
    {
        /// <summary>
        /// When a missing id is read through ILookup, both lookups throw
        /// ArgumentOutOfRangeException with these messages and the id filled in.
        /// </summary>
        private readonly DictionaryLookup<string, IIdentifiableComponent> mComponents = new DictionaryLookup<string, IIdentifiableComponent>(new AotCompatibleComparer<string>(), "Couldn't find AIdentifiableComponent '{0}'");
        private readonly DictionaryLookup<string, IGameObject> mGameObjects = new DictionaryLookup<string, IGameObject>(new AotCompatibleComparer<string>(), "Couldn't find UniqueGameObjectIdentifier '{0}'");

        public void Add(string guid, IGameObject gameObject)
        {
            // Ids must be unique within each lookup; a second Add with the same id throws instead
            // of replacing the entry.
            if (mGameObjects.ContainsKey(guid))
            {
                throw new System.InvalidOperationException($"Cannot add gameObject with GUID '{guid}' again.");
            }

            mGameObjects.Add(guid, gameObject);
        }

        public void Add(string guid, IIdentifiableComponent component)
        {
            if (mComponents.ContainsKey(guid))
            {
                throw new System.InvalidOperationException($"Cannot add component with GUID '{guid}' again.");
            }

            mComponents.Add(guid, component);
        }

        /// <summary>
        /// Unknown ids are ignored. Only the game object entry is removed; components registered
        /// under their own ids remain in Components.
        /// </summary>
        public void Destroy(string guid)
        {
            IGameObject go;
            if (mGameObjects.TryGetValue(guid, out go))
            {
                mGameObjects.Remove(guid);
                UnityEngine.Object.DestroyImmediate(go.EngineObject);
            }
        }

        public ILookup<string, IGameObject> GameObjects
        {
            get { return mGameObjects; }
        }

        public ILookup<string,IIdentifiableComponent> Components
        {
            get { return mComponents; }
        }

        public static IdentifiableGameObjectRegistry CreateFromCurrentScene(ICollection<string> initiallyDeactivatedGameObjects)
        {
            var registry = new IdentifiableGameObjectRegistry();

            // Resources.FindObjectsOfTypeAll also returns inactive objects. Any duplicate id found
            // here makes Add throw and aborts creating the registry.
            var uniqueGameObjects = Resources.FindObjectsOfTypeAll<UniqueGameObjectIdentifier>();
            foreach (var uniqueGameObject in uniqueGameObjects)
            {
                registry.Add(uniqueGameObject.Id, new Dalvevio.Core.Unity.GameObject(uniqueGameObject.gameObject));
                    
            }
            Logger.Default.Info("Found {0} identifiable GameObjects in current scene.",uniqueGameObjects.Length);

            var uniqueComponents = Resources.FindObjectsOfTypeAll<AIdentifiableComponent>();
            foreach (var uniqueIdentifiableComponent in uniqueComponents)
            {
                registry.Add(uniqueIdentifiableComponent.Id, uniqueIdentifiableComponent);
                // Deactivation is matched on the component's id and switches off the whole game
                // object that carries that component.
                if (initiallyDeactivatedGameObjects.Contains(uniqueIdentifiableComponent.Id))
                {
                    uniqueIdentifiableComponent.gameObject.SetActive(false);
                }
            }
            Logger.Default.Info("Found {0} identifiable components in current scene.",uniqueComponents.Length);

            return registry;
        }
    }
}
