/*
 * Builds an input action panel whose entries are GlyphUiControllers, one for each binding that is
 * available for the current input device. Every rebuild disposes all entries and the previous
 * registration, then registers a fresh set of binding delegates with the input manager's glyph
 * system; a controller change triggers such a rebuild. Label and predicate changes are written to
 * the stored binding and forwarded to the live entry for that action, if one exists.
 */
namespace RENSAREN.Client.UIController.BattleUI.Glyphs
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using RENSAREN.Client.UserInterface;
    using RENSAREN.UnityCommons.Input;
    using RENSAREN.UnityCommons.Input.Glyphs;
    using UnityEngine;
    using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;
    
    public class MenuGlyphBarUiController : IGlyphBarUiController
    {
        private readonly IInputManager mInputManager;
        private readonly List<GlyphBinding> mGlyphBindingEntries;

        private InputActionInfoPanelView mView;

        private IDisposable mGlyphCollection;
        private readonly Dictionary<int, GlyphUiController> mGlyphController = new Dictionary<int, GlyphUiController>();

        public MenuGlyphBarUiController(
           Transform parent,
           IInputManager inputManager,
           List<GlyphBinding> glyphBindingEntries)
        {
            mView = new InputActionInfoPanelView();
            mView.gameObject.transform.SetParent(parent, false);
            // The template entry stays inactive; only its clones are shown.
            mView.ActionEntry.gameObject.SetActive(false);
            mInputManager = inputManager;
            mInputManager.ActiveControllerChanged += OnActiveControllerChanged;
            mGlyphBindingEntries = glyphBindingEntries;
            // The first bind happens here, so entries exist as soon as the panel does.
            Reload();
        }

        private void OnActiveControllerChanged(InputType type)
        {
            Reload();
        }

        public void SetVisibilityPredicate(int actionId, Func<bool> predicate)
        {
            // Sets the predicate on the first stored binding with this id and hands it to the live
            // entry; when no entry exists for the id, for example because the binding is
            // unavailable on the current device, SetBinding does nothing.
            var binding = mGlyphBindingEntries.FirstOrDefault(p => p.ActionId == actionId);
            binding.VisibilityPredicate = predicate;
            SetBinding(binding);
        }

        public void Show(bool isVisible)
        {
            mView.gameObject.SetActive(isVisible);
        }

        public void UpdateGlyphVisibility(int gameActionId)
        {
            var controller = GetControllerById(gameActionId);
            if (controller != null)
                controller.UpdateVisibility();
        }

        public void UpdateGlyphLocalization(int gameActionId, string locaId)
        {
            var glyph = mGlyphBindingEntries.FirstOrDefault(p => p.ActionId == gameActionId);
            glyph.LocalizationId = locaId;
            SetBinding(glyph);
        }

        public void UpdateGlyph(int gameActionId)
        {
            var controller = GetControllerById(gameActionId);
            if(controller != null)
            {
                // Pulls the current glyph info for the action straight from the input manager and
                // pushes it into the entry.
                var sprite = mInputManager.Glyphs.GetGlyph(gameActionId);
                controller.Update(sprite);
            }
        }

        private GlyphUiController GetControllerById(int gameActionId)
        {
            return mGlyphController.ContainsKey(gameActionId) ? mGlyphController[gameActionId] : null;
        }

        private void SetBinding(GlyphBinding binding)
        {
            var controller = GetControllerById(binding.ActionId);
            if (controller != null)
                controller.SetGlyphBinding(binding);
        }

        private void UnbindAllGlyphs()
        {
            // Disposing the registration first stops glyph callbacks before the entries they call
            // are disposed.
            if (mGlyphCollection != null)
            {
                mGlyphCollection.Dispose();
                mGlyphCollection = null;
            }

            foreach (var id in mGlyphController.Keys)
            {
                mGlyphController[id].Dispose();
            }
            mGlyphController.Clear();
        }

        private void BindGlyphs(List<GlyphBinding> glyphBindingMap)
        {
            UnbindAllGlyphs();

            var delegates = new List<GlyphBindingDelegate>();
            foreach (var glyphBinding in glyphBindingMap)
            {
                // Availability is checked against the current input state, so an unavailable
                // binding gets no entry until a controller change rebuilds the panel.
                if (glyphBinding.IsAvailable(mInputManager))
                {
                    var glyph = CreateGlyphController(glyphBinding);
                    if (glyph != null)
                    {
                        var bindingDelegate = glyph.Init();
                        // Entries are keyed by action id; two bindings with the same id would make
                        // Dictionary.Add throw.
                        mGlyphController.Add(glyphBinding.ActionId, glyph);
                        delegates.Add(bindingDelegate);
                    }
                }
            }
            // All delegates are registered in one call; UnbindAllGlyphs disposes the returned
            // handle on the next rebuild or on Dispose.
            mGlyphCollection = mInputManager.Glyphs.Bind(delegates.ToArray());
        }

        private GlyphUiController CreateGlyphController(GlyphBinding binding)
        {
            if (mView == null)
                return null;

            var glyph = new GlyphUiController(mView.ActionEntry, binding, mInputManager);
            return glyph;
        }

        private void OnActiveEntityChanged(object sender, EventArgs e)
        {
            UpdateVisibility();
        }

        private void UpdateVisibility()
        {

            foreach(var idAndController in mGlyphController)
            {
                idAndController.Value.UpdateVisibility();
            }
        }

        public void Dispose()
        {
            // Unsubscribing first keeps a controller change from rebuilding entries during
            // teardown.
            mInputManager.ActiveControllerChanged -= OnActiveControllerChanged;
            UnbindAllGlyphs();
            if(mView != null)
            {
                UnityEngine.Object.Destroy(mView.gameObject);
                mView = null;
            }
        }

        private void Reload()
        {
            BindGlyphs(mGlyphBindingEntries);
        }
    }
}
