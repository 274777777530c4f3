/*
 * Keeps one observer per KeyCode, created the first time its key is read through an indexer. Each
 * polling pass updates every observer before toggling it from that frame's press and release
 * edges. There are two independent sets. The wrapper set is driven by ProcessKeyDowns(delta,
 * mousePosition) together with a shared any-key observer. The utility set is driven by
 * ProcessKeyDowns(delta), and only while Enabled is true. The constructor chosen decides which set
 * has working sources, since the utility constructor passes nulls for the wrapper and factory.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.AoT;
using RENSAREN.UnityCommons.Input.Utility;
using UnityEngine;

namespace RENSAREN.UnityCommons.Input.Keyboard
{
    public class KeyboardInputController : IKeyboardInputController, Interfaces.Input.Keyboard.IKeyboardInputController
    {
        private readonly IModifyableKeyObserver mAnyKeyObserver;

        private readonly Dictionary<KeyCode, IModifyableKeyObserver> mKeyObserverDictionary =
            new Dictionary<KeyCode, IModifyableKeyObserver>(new AotCompatibleComparer<KeyCode>());

        private readonly IKeyObserverFactory mObserverFactory;
        private readonly IInputUnityFunctionWrapper mUnityFunctionWrapper;

        // The online client's observers, made by its factory and polled through its utility.
        private readonly Dictionary<KeyCode, Interfaces.Input.Keyboard.IModifyableKeyObserver> mUtilityKeyObserverDictionary =
            new Dictionary<KeyCode, Interfaces.Input.Keyboard.IModifyableKeyObserver>(new AotCompatibleComparer<KeyCode>());
        private readonly Interfaces.Input.Keyboard.IKeyObserverFactory mUtilityObserverFactory;
        private readonly Interfaces.Input.Utility.IInputUtility mUtility;

        public KeyboardInputController(IInputUnityFunctionWrapper unityFunctionWrapper, IKeyObserverFactory observerFactory)
        {
            mUnityFunctionWrapper = unityFunctionWrapper;
            mObserverFactory = observerFactory;
            // Built directly rather than through the factory, and present in both setups because
            // the utility constructor chains to this one.
            mAnyKeyObserver = new KeyObserver();
        }

        public KeyboardInputController(Interfaces.Input.Utility.IInputUtility utility, Interfaces.Input.Keyboard.IKeyObserverFactory observerFactory) : this((IInputUnityFunctionWrapper)null, null)
        {
            mUtility = utility;
            mUtilityObserverFactory = observerFactory;
        }

        /// <summary>
        /// Defaults to false, so the utility polling pass does nothing until this is set.
        /// </summary>
        public bool Enabled { get; set; }

        public void ProcessKeyDowns(float delta)
        {
            if (!Enabled) return;
            // Only the indexers add entries. Reading a new key from an event handler during this
            // loop changes the dictionary while it is enumerated, and Dictionary rejects that with
            // an InvalidOperationException.
            foreach (var keyValuePair in mUtilityKeyObserverDictionary)
            {
                // The observer is updated before the toggles, as in UpdateObserver.
                keyValuePair.Value.Update(delta);
                // Because Update ran first, on the frame a key goes down the observer is still off
                // and raises no OnIsActive; the first one comes the next frame. On the release
                // frame one last OnIsActive fires before ToggleOff. A press and release within one
                // frame raises OnActivate and then OnDeactivate.
                if (mUtility.IsKeyPressed(keyValuePair.Key))
                    keyValuePair.Value.ToggleOn();
                if (mUtility.IsKeyReleased(keyValuePair.Key))
                    keyValuePair.Value.ToggleOff();
            }
        }

        Interfaces.Input.Keyboard.IKeyObserver Interfaces.Input.Keyboard.IKeyboardInputController.this[KeyCode key]
        {
            get
            {
                if (!mUtilityKeyObserverDictionary.ContainsKey(key))
                    mUtilityKeyObserverDictionary[key] = mUtilityObserverFactory.CreateObserver();

                return mUtilityKeyObserverDictionary[key];
            }
        }

        public void ProcessKeyDowns(float delta, Core.Compatibility.Math.Vector2D mousePosition)
        {
            foreach (KeyValuePair<KeyCode, IModifyableKeyObserver> keyValuePair in mKeyObserverDictionary)
            {
                UpdateObserver(delta, mousePosition, keyValuePair.Key, keyValuePair.Value);
            }

            UpdateAnyKey(delta, mousePosition);
        }

        public IKeyObserver this[KeyCode key]
        {
            get
            {
                IModifyableKeyObserver observer;
                if (!mKeyObserverDictionary.TryGetValue(key, out observer))
                {
                    observer = mObserverFactory.CreateObserver();
                    mKeyObserverDictionary[key] = observer;
                }

                return observer;
            }
        }

        public IKeyObserver AnyKey => mAnyKeyObserver;

        public void UnregisterAction(KeyCode key)
        {
            // Removes the key from both sets without disposing its observer. A later indexer read
            // creates a fresh observer, so handlers attached to the old one are no longer raised.
            mKeyObserverDictionary.Remove(key);
            mUtilityKeyObserverDictionary.Remove(key);
        }

        public void Dispose()
        {
            foreach (KeyValuePair<KeyCode, IModifyableKeyObserver> keyValuePair in mKeyObserverDictionary)
            {
                keyValuePair.Value.Dispose();
            }

            mAnyKeyObserver.Dispose();
            foreach (var keyValuePair in mUtilityKeyObserverDictionary)
                keyValuePair.Value.Dispose();
        }

        private void UpdateAnyKey(float delta, Core.Compatibility.Math.Vector2D mousePosition)
        {
            mAnyKeyObserver.Update(delta, mousePosition);

            // IsAnyKeyDown reports a held state, not an edge, so this toggles every frame. Because
            // KeyObserver ignores repeats, OnActivate fires when the first key goes down and
            // OnDeactivate when none is held any more.
            if (mUnityFunctionWrapper.IsAnyKeyDown())
            {
                mAnyKeyObserver.ToggleOn();
            }
            else
            {
                mAnyKeyObserver.ToggleOff();
            }
        }

        private void UpdateObserver(float delta, Core.Compatibility.Math.Vector2D mousePosition, KeyCode keyCode, IModifyableKeyObserver keyObserver)
        {
            keyObserver.Update(delta, mousePosition);

            if (mUnityFunctionWrapper.IsKeyPressed(keyCode))
            {
                keyObserver.ToggleOn();
            }

            if (mUnityFunctionWrapper.IsKeyReleased(keyCode))
            {
                keyObserver.ToggleOff();
            }
        }
    }
}
