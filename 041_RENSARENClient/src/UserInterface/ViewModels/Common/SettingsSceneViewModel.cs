/*
 * Supplies the settings screen with localized volume labels and routes volume reads, volume writes
 * and saving to an audio controller. The static factory translates five label keys once and passes
 * them to the private constructor, so the labels stay in the language active when the view model
 * is built. Volume calls go straight to the controller held in a field, and the quit action is
 * stored for the view to invoke.
 */
using System;
using RENSAREN.Client.Interfaces.ViewModels;
using Dalvevio.Unity.AudioController;
using Dalvevio.Unity.LocalizationManagment;

namespace RENSAREN.Client.UserInterface.ViewModels.Common
{
    /// <summary>
    /// Default implementation of ISettingsSceneViewModel
    /// </summary>
    internal class SettingsSceneViewModel : ISettingsSceneViewModel
    {
        private Action doOnQuitButton;
        
        /// <summary>
        /// Use this instead of the constructor, which is private; each call builds a new instance
        /// with freshly translated labels.
        /// </summary>
        public static ISettingsSceneViewModel CreateSettingsSceneViewModel()
        {
            return new SettingsSceneViewModel(
                    LocalizationManager.Instance.TranslateText("Volume_Master"),
                    LocalizationManager.Instance.TranslateText("Volume_Music"),
                    LocalizationManager.Instance.TranslateText("Volume_Effects"),
                    LocalizationManager.Instance.TranslateText("Volume_Commentator"),
                    LocalizationManager.Instance.TranslateText("Volume_UserInterface"));
        }

        /// <summary>
        /// This initializer runs before the constructor body, so the controller is ready as soon as
        /// the object exists.
        /// </summary>
        private readonly IAudioController mAudioController = DefaultAudioControllerFactory.GetController();

        /// <summary>
        /// Only the factory calls this, passing the translated labels in master, music, effects,
        /// commentator, user-interface order.
        /// </summary>
        private SettingsSceneViewModel(
            string masterSliderName,
            string musicChannelName,
            string effectsChannelName,
            string commentatorChannelName,
            string userInterfaceChannelName)
        {
            MasterSliderName = masterSliderName;
            MusicChannelName = musicChannelName;
            EffectsChannelName = effectsChannelName;
            CommentatorChannelName = commentatorChannelName;
            UserInterfaceChannelName = userInterfaceChannelName;
        }

        #region ISettingsViewModel Members
        
        /// <summary>
        /// function to execute when quit settings scene
        /// </summary>
        public Action DoOnQuitButton
        {
            get { return doOnQuitButton; }
            set { doOnQuitButton = value; }
        }

        #region Channel Settings

        public string MusicChannelName { get; private set; }
        public string EffectsChannelName { get; private set; }
        public string CommentatorChannelName { get; private set; }
        public string UserInterfaceChannelName { get; private set; }
        public string MasterSliderName { get; private set; }
        
        public float GetMasterVolume()
        {
            return mAudioController.MasterVolume;
        }

        public void SetMasterVolume(float volume)
        {
            mAudioController.MasterVolume = volume;
        }

        /// <summary>
        /// Reads the level from the channel object the controller returns, while the setter below
        /// goes through the controller's own method.
        /// </summary>
        public float GetChannelVolume(AudioChannel.ChannelType ct)
        {
            return mAudioController.GetAudioChannel(ct).Volume;
        }

        public void SetChannelVolume(AudioChannel.ChannelType ct, float volume)
        {
            mAudioController.SetChannelVolume(ct, volume);
        }

        /// <summary>
        /// None of the volume setters here call this, so changes are only persisted when the view
        /// calls it.
        /// </summary>
        public void SavePlayerPrefs()
        {
            mAudioController.SavePlayerPrefs();
        }

        #endregion

        #endregion
    }
}
