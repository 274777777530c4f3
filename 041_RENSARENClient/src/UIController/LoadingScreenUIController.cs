/*
 * Drives the loading screen from its view model. The constructor binds the message text, tip text,
 * overall visibility and loading-animation flag to the view, and Dispose releases those bindings.
 * Showing the animation also stops the mission-lost and mission-won music. The very first
 * animation update in the process skips this, tracked by a static flag shared by every instance.
 */
using System;
using Dalvevio.Audio;
using Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.UserInterface;
using RENSAREN.Client.UserInterface.ViewModels.SystemUI;
using UnityEngine;
using AudioParameters = Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.AudioParameters;

namespace RENSAREN.Client.UIController
{
    public class LoadingScreenUIController : IDisposable
    {
        /// <summary>
        /// Static, so only the first controller ever created skips the music stop; later instances
        /// start with it already false.
        /// </summary>
        private static bool sFirstTime = true;

        private readonly LoadingScreenView mView;
        private readonly IGenericLoadingScreenViewModel mViewModel;
        private readonly IAudioEngine mAudioEngine;
        private readonly BindingRepository mBindingRepository;

        public LoadingScreenUIController(LoadingScreenView view, IGenericLoadingScreenViewModel viewModel, IAudioEngine audioEngine)
        {
            mViewModel = viewModel;
            mAudioEngine = audioEngine;
            mView = view;

            mBindingRepository = new BindingRepository();
            mBindingRepository.Bind(mViewModel.LoadingMenuText, text =>
            {
                mView.Message.Text = text;
            });
            mBindingRepository.Bind(mViewModel.LoadingTipMenuText, text =>
            {
                mView.TipMessage.Text = text;
            });
            mBindingRepository.Bind(mViewModel.Visibility, visibility =>
            {
                mView.gameObject.SetActive(visibility);
            });
            mBindingRepository.Bind(mViewModel.ShowLoadingAnimation, SetVisibility);
            mBindingRepository.Initialize();
        }

        private void SetVisibility(bool visibility)
        {
            mView.LoadingAnimation.gameObject.SetActive(visibility);

            // The first call, whatever its value, only clears the flag; e.g. true then true stops
            // the music on the second call only.
            if (visibility && !sFirstTime)
            {
                mAudioEngine.Trigger(AudioParameters.Music.stop_music_missionlost);
                mAudioEngine.Trigger(AudioParameters.Music.stop_music_missionwon);
            }

            if (sFirstTime)
                sFirstTime = false;
        }

        public void Dispose()
        {
            mBindingRepository.Dispose();
        }
    }
}
