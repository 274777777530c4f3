/*
 * Keeps a stack of outline colours whose newest entry is drawn on every renderer of the component
 * collection, plus a timed override colour that hides the stack until its duration runs out.
 * Update counts the override down and then restores the stack top. When the collection re-scans
 * its components, the current colour is reapplied to the new renderers.
 */
using RENSAREN.UnityCommons.Effects;
using System.Collections.Generic;
using UnityEngine;

namespace RENSAREN.UnityCommons.Animation
{
    public class CharacterOutline : ICharacterOutline
    {
        private readonly IUnityComponentCollection mComponents;
        private readonly IOutlineController mOutlineController;
        /// <summary>
        /// Handles are the entries themselves, so removing a handle removes exactly the colour it
        /// pushed.
        /// </summary>
        private readonly List<OutlineStackEntry> mOutlineStack = new List<OutlineStackEntry>();

        /// <summary>
        /// Seconds left on the override; zero or less means no override is running.
        /// </summary>
        private float mOutlineOverrideDuration;
        private Color? mOverrideColor;
        private bool mIsActive = true;

        public CharacterOutline(IUnityComponentCollection components, IOutlineController outlineController, OutlineSetup setup)
        {
            mComponents = components;
            mOutlineController = outlineController;
            if (mComponents != null)
            {
                mComponents.Updated += OnComponentsUpdated;
            }

            // The setup colour becomes the bottom stack entry, so the outline shows as soon as the
            // object is built. The width is only set here.
            Set(setup.Color);

            mOutlineController.SetWidth(setup.Width);
        }

        public ICharacterOutlineHandle Set(Color color)
        {
            var handle = new OutlineStackEntry(color);
            mOutlineStack.Add(handle);

            // During an override the entry is stored but not drawn until the override ends.
            if (mOutlineOverrideDuration <= 0.0f)
            {
                UpdateOutline();
            }

            return handle;
        }

        public void RemoveAll()
        {
            // Unlike Set and Remove, this clears the drawn outline even while an override is
            // running.
            mOutlineStack.Clear();
            UpdateOutline();
        }

        public void Remove(ICharacterOutlineHandle handle)
        {
            // Matches by reference, so a handle from another outline removes nothing.
            mOutlineStack.RemoveAll(e => e == handle);
            if (mOutlineOverrideDuration <= 0.0f)
            {
                UpdateOutline();
            }
        }

        /// <summary>
        /// A duration of zero or less draws the colour once, and Update will not restore the stack
        /// afterwards. Example: Override(red, 0.5) shows red until about 0.5 s of frame time has
        /// been subtracted.
        /// </summary>
        public void Override(Color color, float duration)
        {
            mOverrideColor = color;
            SetOutlineWithColor(color);
            mOutlineOverrideDuration = duration;
        }

        public void MaterialsChanged(Renderer renderer)
        {
            // Both colours are applied in turn, so with a non-empty stack the stack top is the one
            // left on the renderer.
            if (mOverrideColor != null)
            {
                mOutlineController.UpdateOutline(renderer, mOverrideColor.Value);
            }

            if (mOutlineStack.Count > 0)
            {
                mOutlineController.UpdateOutline(renderer, mOutlineStack[mOutlineStack.Count-1].Color);
            }
        }

        public void SetActive(bool active = true)
        {
            mIsActive = active;

            UpdateOutline();
        }

        public void Update()
        {
            if (mOutlineOverrideDuration <= 0.0f)
            {
                return;
            }

            mOutlineOverrideDuration -= Time.deltaTime;

            if (mOutlineOverrideDuration <= 0.0f)
            {
                UpdateOutline();
            }
        }

        private void OnComponentsUpdated()
        {
            // New renderers get the override colour while it runs; otherwise they get the stack
            // top.
            if (mOutlineOverrideDuration > 0.0f && mOverrideColor != null)
            {
                SetOutlineWithColor(mOverrideColor.Value);
            } else if (mOutlineStack.Count > 0)
            {
                UpdateOutline();
            }
        }

        private void UpdateOutline()
        {
            // An inactive outline or an empty stack strips the outline from every renderer.
            if (mIsActive && mOutlineStack.Count > 0)
            {
                OutlineStackEntry lastColor = mOutlineStack[mOutlineStack.Count-1];
                SetOutlineWithColor(lastColor.Color);
            }
            else
            {
                RemoveOutline();
            }
        }

        private void RemoveOutline()
        {
            if (mComponents != null)
            {
                foreach (var renderer in mComponents.Renderers)
                {
                    mOutlineController.RemoveOutline(renderer);
                }
            }
        }

        private void SetOutlineWithColor(Color color)
        {
            // While inactive nothing is drawn, but an override timer still counts down.
            if (!mIsActive)
            {
                return;
            }
            if (mComponents != null)
            {
                foreach (Renderer renderer in mComponents.Renderers)
                {
                    mOutlineController.SetOutline(renderer, color);
                }
            }
        }

        class OutlineStackEntry : ICharacterOutlineHandle
        {
            public readonly Color Color;

            public OutlineStackEntry(Color color)
            {
                this.Color = color;
            }
        }
    }
}
