/*
 * Tracks keyboard input through one observer per KeyCode. The indexer creates each observer from
 * the factory the first time its key is looked up. Each enabled ProcessKeyDowns call advances
 * every observer by the frame delta, then switches it on or off from the utility's pressed and
 * released checks. Dispose releases every observer.
 */
using System;
using System.Collections.Generic;
using RENSAREN.UnityCommons.Interfaces.Input.Keyboard;
using RENSAREN.UnityCommons.Interfaces.Input.Utility;
using UnityEngine;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Core.Compatibility.Functional;

namespace RENSAREN.UnityCommons.Input.Keyboard {
	public class KeyboardInputController : IKeyboardInputController {
		private readonly Dictionary<KeyCode, IModifyableKeyObserver> mKeyObserverDictionary;
		
		private readonly IInputUtility mUtility;
		private readonly IKeyObserverFactory mObserverFactory;

		public KeyboardInputController(IInputUtility utility, IKeyObserverFactory observerFactory) {
			mKeyObserverDictionary = new Dictionary<KeyCode, IModifyableKeyObserver>(new AotCompatibleComparer<KeyCode>());
			mUtility = utility;
			mObserverFactory = observerFactory;
		}

		/// <summary>
		/// Defaults to false, so no observer is updated until Enabled is set.
		/// </summary>
		private bool mEnabled;

		public bool Enabled {
			get { return mEnabled; }
			set { mEnabled = value; }
		}

		public void ProcessKeyDowns(float delta) {
			if (!Enabled) return;
			mKeyObserverDictionary.Apply(k => UpdateObserver(delta, k.Key, k.Value));
		}

		private void UpdateObserver(float delta, KeyCode keyCode, IModifyableKeyObserver keyObserver) {
			// Runs before the toggles, so a press or release seen this frame is applied after the
			// observer's time step.
			keyObserver.Update(delta);

			if (mUtility.IsKeyPressed(keyCode))
				keyObserver.ToggleOn();

			if (mUtility.IsKeyReleased(keyCode))
				keyObserver.ToggleOff();
		}
		
		#region Methods

		public IKeyObserver this[KeyCode key] {
			get {
				// Lookups never miss: an unknown key gets a fresh factory observer, which stays
				// registered until UnregisterAction removes it.
				if (!mKeyObserverDictionary.ContainsKey(key))
					mKeyObserverDictionary[key] = mObserverFactory.CreateObserver();

				return mKeyObserverDictionary[key];
			}
		}

		public void UnregisterAction(KeyCode key) {
			mKeyObserverDictionary.Remove(key);
		}

		#endregion

		#region Memory Release

		public void Dispose() {
			mKeyObserverDictionary.Apply(o => o.Value.Dispose());
		}

		#endregion
	}

}
