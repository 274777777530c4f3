/*
 * Shows the current profile's name on the main menu, hides the display while the view model
 * reports no user, and maps the switch-profile input to the view model's SwitchUser. The input
 * handler lives only while the panel is shown, whereas the glyph for that input is bound once and
 * kept until Dispose.
 */
using System;
using Codify;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.UIController.StateMachine;
using RENSAREN.Client.UserInterface;
using static RENSAREN.Client.UserInterface.MainMenuUIView;
using RENSAREN.Client.UserInterface.ViewModels.SystemUI;
using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;
using RENSAREN.UnityCommons.Input;

namespace RENSAREN.Client.UIController.MenuUI
{
    public class ProfileDisplayController : AnUIController
    {
        readonly IProfileDisplayViewModel mViewModel;
        private IDisposable               mInputActionList;
        private readonly IInputManager    mInputManager;
        private ProfileDisplayView        mView;
        /// <summary>
        /// Created on the first show and not released on hide; only Dispose clears it.
        /// </summary>
        private IDisposable               mGlyphBindings;

        public ProfileDisplayController(ProfileDisplayView view, IProfileDisplayViewModel viewModel, IInputManager inputManager) : base(view.gameObject)
        {
            mView = view;
            mViewModel = viewModel;
            mInputManager = inputManager;
            mInputActionList = null;
            
            view.SwichtProfileText.Text.Text = LocalizationManager.Translate("ProfileDisplay.ChangeProfile");
            
            BindingRepository.Bind<string>(viewModel.ProfileName, value => view.ProfileName.Text.Text = value);
            // The view's visibility follows HasUser, so with no user the whole profile display is
            // hidden.
            BindingRepository.Bind<bool>(viewModel.HasUser, view.Visibility());
            BindingRepository.Initialize();
        }

        public override void Show(bool active)
        {
            // The null check keeps a second Show(true) from registering the switch input twice.
            if (active && mInputActionList == null)
            {
                mInputActionList = mInputManager.Register(
                    new InputActionDelegate(RewiredConsts.Action.OptionsMenu_SwitchProfile, data =>
                    {
                        SwitchProfile();
                    })
                );

                if(mGlyphBindings == null)
                {
                    mGlyphBindings = mInputManager.Glyphs.Bind(
                        UIExtensions.CreateDefaultButtonGlyph(RewiredConsts.Action.OptionsMenu_SwitchProfile, mView.SwichtProfileText.GlyphAnchor)
                    );   
                }
             }
            else if (!active)
            {
                // Released on hide, so the switch input is only live while the panel is shown; the
                // glyph binding stays.
                mInputActionList?.Dispose();
                mInputActionList = null;
            }

            base.Show(active);
        }

        public override void Dispose()
        {
            mInputActionList?.Dispose();
            mInputActionList = null;

            mGlyphBindings?.Dispose();
            mGlyphBindings = null;

            base.Dispose();
        }

        private void SwitchProfile()
        {
            mViewModel.SwitchUser();
        }
    }
}
