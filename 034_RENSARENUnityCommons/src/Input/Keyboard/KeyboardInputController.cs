using System;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.AoT;
using RENSAREN.UnityCommons.Input.Utility;
using UnityEngine;

namespace RENSAREN.UnityCommons.Input.Keyboard
{
    /// <summary>
    /// Keeps one observer per key, created on first lookup, plus a single observer for any key.
    /// </summary>
    public class KeyboardInputController : IKeyboardInputController
    {
        private readonly IModifyableKeyObserver mAnyKeyObserver;

        /// <summary>
        /// Key lookups go through an AotCompatibleComparer rather than the default comparer.
        /// </summary>
        private readonly Dictionary<KeyCode, IModifyableKeyObserver> mKeyObserverDictionary =
            new Dictionary<KeyCode, IModifyableKeyObserver>(new AotCompatibleComparer<KeyCode>());

        private readonly IKeyObserverFactory mObserverFactory;
        private readonly IInputUnityFunctionWrapper mUnityFunctionWrapper;

        public KeyboardInputController(IInputUnityFunctionWrapper unityFunctionWrapper, IKeyObserverFactory observerFactory)
        {
            mUnityFunctionWrapper = unityFunctionWrapper;
            mObserverFactory = observerFactory;
            mAnyKeyObserver = new KeyObserver();
        }

        /// <summary>
        /// Each observer raises its held event before its press or release is applied this frame.
        /// </summary>
        public void ProcessKeyDowns(float delta, Core.Compatibility.Math.Vector2D mousePosition)
        {
            foreach (KeyValuePair<KeyCode, IModifyableKeyObserver> keyValuePair in mKeyObserverDictionary)
            {
                UpdateObserver(delta, mousePosition, keyValuePair.Key, keyValuePair.Value);
            }

            UpdateAnyKey(delta, mousePosition);
        }

        /// <summary>
        /// Reading the indexer registers the key, so from then on it is polled every frame until
        /// UnregisterAction.
        /// </summary>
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

        /// <summary>
        /// Removes the observer without disposing it. Handlers on the returned observer stop
        /// firing.
        /// </summary>
        public void UnregisterAction(KeyCode key)
        {
            mKeyObserverDictionary.Remove(key);
        }

        public void Dispose()
        {
            foreach (KeyValuePair<KeyCode, IModifyableKeyObserver> keyValuePair in mKeyObserverDictionary)
            {
                keyValuePair.Value.Dispose();
            }

            mAnyKeyObserver.Dispose();
        }

        /// <summary>
        /// Uses held state, not edges, so ToggleOn and ToggleOff only fire on a change.
        /// </summary>
        private void UpdateAnyKey(float delta, Core.Compatibility.Math.Vector2D mousePosition)
        {
            mAnyKeyObserver.Update(delta, mousePosition);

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
            // Update runs first, so the first held event comes the frame after the press.
            keyObserver.Update(delta, mousePosition);

            if (mUnityFunctionWrapper.IsKeyPressed(keyCode))
            {
                keyObserver.ToggleOn();
            }

            // Not an else: if press and release come in the same frame, activate then deactivate
            // both fire.
            if (mUnityFunctionWrapper.IsKeyReleased(keyCode))
            {
                keyObserver.ToggleOff();
            }
        }
    }
}
