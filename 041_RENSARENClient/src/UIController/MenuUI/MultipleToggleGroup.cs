/*
 * Caps how many child toggles can be on at once at AllowedToggles. Awake registers every Toggle
 * below the object, each with a listener kept in mListeners so UnregisterToggle can remove it
 * again. When a change leaves more toggles on than allowed, the toggle that changed is switched
 * back off; otherwise OnToggleChanged is raised.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace RENSAREN.Client.UIController.MenuUI
{
    public class MultipleToggleGroup : MonoBehaviour
    {
        [UsedImplicitly] public int AllowedToggles;
        private readonly List<Toggle> mToggles = new List<Toggle>();
        private readonly Dictionary<Toggle, UnityAction<bool>> mListeners = new Dictionary<Toggle, UnityAction<bool>>();
        public Action OnToggleChanged;

        public int GetActiveToggles()
        {
            return mToggles.Count(t => t.isOn);
        }

        private void Awake()
        {
            foreach (var toggle in GetComponentsInChildren<Toggle>().ToList())
            {
                RegisterToggle(toggle);
            }
        }

        public void RegisterToggle(Toggle toggle)
        {
            if (!mToggles.Contains(toggle))
            {
                mToggles.Add(toggle);
                // The lambda captures the toggle so the shared handler knows which one changed.
                UnityAction<bool> listener = (isActive) => OnToggleValueChanged(toggle, isActive);
                mListeners[toggle] = listener;
                toggle.onValueChanged.AddListener(listener);
            }
        }

        private void OnToggleValueChanged(Toggle toggle, bool isActive)
        {            
            // With AllowedToggles 2 and two toggles on, turning a third on makes the count 3, so
            // it is set off again. That reset fires onValueChanged once more with a count of 2,
            // which raises OnToggleChanged.
            if (mToggles.Count(t => t.isOn) > AllowedToggles)
            {
                toggle.isOn = false;
            }
            else
            {
                if (OnToggleChanged != null)
                    OnToggleChanged();
            }
        }

        public void UntoggleAll()
        {
            foreach (var t in mToggles)
            {
                t.isOn = false;
            }
        }

        public void UnregisterToggle(Toggle toggle)
        {
            mToggles.Remove(toggle);
            UnityAction<bool> listener;
            if (mListeners.TryGetValue(toggle, out listener))
            {
                mListeners.Remove(toggle);
                toggle.onValueChanged.RemoveListener(listener);
            }
        }
    }
}
