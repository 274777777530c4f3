/*
 * Drives one entry in an input action panel: a clone of a template entry that shows the action's
 * glyph sprite, its translated label and a hold marker with a fill bar. Init builds the delegate
 * through which the glyph system pushes sprite updates and hold progress. Update caches the latest
 * glyph info so that a later binding swap can redraw with it. The entry is visible only when it
 * has a sprite and the binding's own availability and visibility checks both pass.
 */
namespace RENSAREN.Client.UIController.BattleUI.Glyphs
{
    using System;
    using RENSAREN.Client.UserInterface;
    using RENSAREN.UnityCommons.Input.Glyphs;
    using RENSAREN.UnityCommons.Input;
    using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;

    public class GlyphUiController : IDisposable
    {
        private InputActionInfoPanelView.ActionEntryView mView;
        private GlyphBindingDelegate mBindingDelegate;
        private GlyphBinding mBinding;
        private GlyphInfo mGlyphInfo;
        private readonly IInputManager mInputManager;

        public GlyphUiController(
            InputActionInfoPanelView.ActionEntryView template,
            GlyphBinding binding,
            IInputManager inputManager)
        {
            mBinding = binding;
            mView = CreateView(template);
            mInputManager = inputManager;
        }

        private InputActionInfoPanelView.ActionEntryView CreateView(InputActionInfoPanelView.ActionEntryView template)
        {
            var view = new InputActionInfoPanelView.ActionEntryView(template.CloneAndActivate());

            // The raw localization id is shown until the first Update replaces it with the
            // translated text.
            var translatedName = mBinding.LocalizationId;
            view.GameAction.Text = translatedName;

            return view;
        }

        public void SetGlyphBinding(GlyphBinding binding)
        {
            // A binding for a different action is rejected with a logged error, and the current
            // binding stays in place.
            if(binding.ActionId != mBinding.ActionId)
            {
                Core.Compatibility.Logging.Logger.Debug.Error(
                    "GlyphUiController: SetGlyphBinding with new id {0} differs from existing id {1}", binding.ActionId, mBinding.ActionId);
                return;
            }
            mBinding = binding;
            // Redraws with the cached info; before any glyph info has arrived this is null, Update
            // returns at once, and the new label waits for the first glyph push.
            Update(mGlyphInfo);
        }

        /// <summary>
        /// Initializes this Input glyph.
        /// Always call this if you want to use an <see cref="GlyphUiController"/> otherwise it can't update the glyphs sprite
        /// </summary>
        public GlyphBindingDelegate Init()
        {
            mBindingDelegate = CreateBindingDelegate(mBinding.ActionId);
            return mBindingDelegate;
        }

        /// <summary>
        /// Creates the bindins delegate
        /// </summary>
        private GlyphBindingDelegate CreateBindingDelegate(int gameActionId)
        {
            return new GlyphBindingDelegate(gameActionId, info => { Update(info); }, (duration, max) => { UpdateHoldDisplay(duration, max); });
        }

        private void UpdateHoldDisplay(float duration, float maxDuration)
        {
            // Fill is the fraction of the hold completed; a duration of 0.5 against a maximum of 2
            // fills a quarter.
            mView.HoldGlyph.FillProgress.fillAmount = duration / maxDuration;
        }

        /// <summary>
        /// Updates the sprite as well as the tooltip
        /// </summary>
        public void Update(GlyphInfo info)
        {
            if (info == null)
                return;

            mGlyphInfo = info;
            if (mView != null)
            {
                if (mView.GameAction != null)
                {
                    mView.GameAction.Text = LocalizationManager.Translate(mBinding.LocalizationId);
                }

                mView.Glyph.sprite = info.Sprite;
                if (mView.GlyphInfo != null)
                {
                    // Hold keys get a bracketed, translated hold hint; other keys clear the text.
                    mView.GlyphInfo.Text = info.IsHoldKey ? string.Format("[{0}]", LocalizationManager.Translate("InputActions.HoldKey")) : "";
                }
                if (mView.HoldGlyph.gameObject != null)
                {
                    mView.HoldGlyph.gameObject.SetActive(info.IsHoldKey);
                }
            }
            UpdateVisibility();
        }

        public void UpdateVisibility()
        {
            bool shouldBeVisible = false;
            // Without a sprite the entry stays hidden, whatever the binding's checks would return.
            if(mView.Glyph.sprite != null)
            {
                shouldBeVisible = mBinding.IsAvailable(mInputManager) && mBinding.IsVisible();
            }

            mView.gameObject.SetActive(shouldBeVisible);
        }

        public void Dispose()
        {
            if(mView != null)
            {
                UnityEngine.Object.Destroy (mView.gameObject);
                mView = null;
            }
        }
    }
}
