/*
 * Plays the intro video on a render texture, with a voice track chosen by voice language, and
 * calls the finish callback once when the intro ends. Show(true) runs ShowGameIntro, which builds
 * an audio engine and a screen-sized texture, registers an any-key input, reads the clip length,
 * loads the "Cutscenes" audio set, and starts an asynchronous Prepare. The prepare-completed
 * handler starts playback, the voice and the elapsed timer. Three triggers lead to Continue: the
 * video's loop point, the timer reaching the clip length in Update, or a key pressed during
 * playback. mIsPlaying lets only the first of them take effect.
 */
using System;
using Dalvevio.Audio;
using Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld;
using RENSAREN.Client.UIController.StateMachine;
using RENSAREN.Client.UserInterface.PrivivioUI;
using static RENSAREN.Client.UserInterface.MainMenuUIView;
using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;
using RENSAREN.UnityCommons.Input;
using UnityEngine;
using UnityEngine.Video;

namespace RENSAREN.Client.UIController.MenuUI
{
	public class IntroPanelController : AnUIController
	{
		private GameIntroPanelView mGameIntroPanelView;
		private RenderTexture mRenderTexture;
		private IAudioEngine mAudioEngine;
		private readonly Action mFinishCallback;
		private readonly IUnityUIManager mUiManager;
		private IDisposable mInputActionList;
		private readonly IInputManager mInputManager;
		private InputActionDelegate mInputAction;
		/// <summary>
		/// Clip length in seconds, compared against mElapsedTime, which Update accumulates while
		/// mIsPlaying is set.
		/// </summary>
		private float mDuration;
		private float mElapsedTime;
		/// <summary>
		/// Set when playback starts and cleared in Continue; it gates both the timer in Update and
		/// the body of Continue.
		/// </summary>
		private bool mIsPlaying;

		public IntroPanelController(GameIntroPanelView view, IUnityUIManager uiManager, IInputManager inputManager, Action goToCharacterSelection)
			: base(view.gameObject)
		{
			mUiManager = uiManager;
			mFinishCallback = goToCharacterSelection;
			mGameIntroPanelView = view;
			mInputManager = inputManager;
		}

		public override void Show(bool active)
		{
			base.Show(active);
            if (active)
            {
                ShowGameIntro();
            }
		}

		private void ShowGameIntro()
		{
			var layer = mUiManager.GetLayer(PrivivioUILayerId.Overlay);

            mAudioEngine = new AudioEngine();

            // Sized to the screen at the moment Show runs, with a 16-bit depth buffer. TargetImage
            // and VideoPlayer both point at it, so decoded frames appear in the UI.
            mRenderTexture = new RenderTexture(Screen.width, Screen.height, 16, RenderTextureFormat.ARGB32)
            {
                name = "VisualizationItemVideoRenderTexture"
            };

            mInputAction = new InputActionDelegate(RewiredConsts.Action.Default_AnyKey, data => OnAnyKeyPressed());
            mInputActionList = mInputManager.Register(mInputAction);
                        
            // clip.length is a double in seconds; the cast lets it compare with the float
            // deltaTime sum.
            mDuration = (float)mGameIntroPanelView.VideoPlayer.clip.length;
            mAudioEngine.Load("Cutscenes");

            mGameIntroPanelView.TargetImage.texture = mRenderTexture;
            mGameIntroPanelView.VideoPlayer.targetTexture = mRenderTexture;
            mGameIntroPanelView.VideoPlayer.prepareCompleted += OnPrepareVideoComplete;
            mGameIntroPanelView.VideoPlayer.loopPointReached += VideoFinished;
            // Prepare is asynchronous; nothing plays until OnPrepareVideoComplete fires.
            mGameIntroPanelView.VideoPlayer.Prepare();
        }

        private void OnAnyKeyPressed()
        {
            // Keys count only while the video is actually playing, so presses during preparation
            // do not skip the intro.
            if (mGameIntroPanelView != null && mGameIntroPanelView.VideoPlayer != null && mGameIntroPanelView.VideoPlayer.isPlaying)
            {
                Continue();
            }
        }

		private void OnPrepareVideoComplete(VideoPlayer source)
		{
			// Starts only if the player is not already playing. It resets the timer, arms
			// mIsPlaying and hides the cursor before playback.
			if (source.isPlaying == false)
			{
				mElapsedTime = 0.0f;
				mIsPlaying = true;

				Cursor.visible = false;

                mAudioEngine?.Push(AudioParameters.global, AudioParameters.GlobalState.menu);
                mGameIntroPanelView.VideoPlayer.Play();
                
                // Matches the voice language string exactly. Any other value, null included, falls
                // through to the English voice trigger.
                switch (LocalizationManager.Instance.VoiceLanguage)
                {
                    case "German":
                         mAudioEngine?.Trigger(AudioParameters.play_Intro_German);
                        break;
                    case "Spanish":
                         mAudioEngine?.Trigger(AudioParameters.play_Intro_Spanish);
                        break;
                    case "Russian":
                        mAudioEngine?.Trigger(AudioParameters.play_Intro_Russian);
                        break;
                    case "Polish":
                        mAudioEngine?.Trigger(AudioParameters.play_Intro_Polish);
                        break;
                    default:
                         mAudioEngine?.Trigger(AudioParameters.play_Intro_English);
                        break;
                }
            }
        }

		/// <summary>
		/// Time-based fallback to the loop-point event. For a 30-second clip at 60 fps, about 1800
		/// frames pass before mElapsedTime reaches mDuration and Continue runs.
		/// </summary>
		void Update()
		{
			if (mIsPlaying)
			{
				mElapsedTime += Time.deltaTime;

				if ((mElapsedTime >= mDuration))
				{
					Continue();
				}
			}
		}

		private void VideoFinished(VideoPlayer source)
		{
			Continue();
		}

		/// <summary>
		/// The first call while mIsPlaying is set does all the work and later calls do nothing. The
		/// finish callback runs first. Then the any-key input is removed, the intro audio stops and
		/// the character-selection loop starts, the cursor follows the last controller, and the
		/// cutscene audio is unloaded.
		/// </summary>
		private void Continue()
		{
			if (mIsPlaying)
			{
				mFinishCallback?.Invoke();

				if (mInputActionList != null)
				{
					mInputManager.Unregister(mInputAction);
					
					mInputActionList.Dispose();
					mInputActionList = null;
				}

				mAudioEngine?.Trigger(AudioParameters.stop_Intro);
                mAudioEngine?.Trigger(AudioParameters.play_charselection_loop);

                // The cursor comes back only if the last controller was the mouse; otherwise it
                // stays hidden.
                if (mInputManager.LastControllerWasMouse())
                {
                    Cursor.visible = true;
                }
                else
                {
                    Cursor.visible = false;
                }

                // Clearing the flag stops the Update timer and blocks the remaining triggers.
                mIsPlaying = false;

                mAudioEngine?.Unload("Cutscenes");
            }
		}
	}
}
