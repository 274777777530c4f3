/*
 * Plays the outro cutscene video full-screen on the UI overlay layer and, once the video reaches
 * its end, removes the panel, completes this visualization item and quits the campaign. Execute
 * builds the panel and starts asynchronous preparation of the video player. The prepareCompleted
 * handler starts playback and the outro sound, and the loopPointReached handler runs the cleanup
 * in Continue. Audio is pushed to the cutscene global state on start and back to the menu state on
 * finish.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld;
using RENSAREN.Client.UserInterface;
using RENSAREN.Client.UserInterface.PrivivioUI;
using RENSAREN.Client.ViewModels;
using RENSAREN.UnityCommons.Audio;
using System;
using UnityEngine;
using UnityEngine.Video;

namespace RENSAREN.Client.Visualization.Items
{
    using VisualizationManager = RENSAREN.Client.Visualization.Campaign.VisualizationManager;
    public class GameOutroVisualizationItem : AVisualizationItem
    {
        private readonly VisualizationManager mVisualizationManager;
        private readonly IBattleAudioManager mAudioManager;
        private readonly IMissionViewModel mMissionViewModel;
        private Action mFinishCallback;
        private GameOutroPanelView mGameOutroPanelView;
        private RenderTexture mRenderTexture;

        public GameOutroVisualizationItem(VisualizationManager visualizationManager, IBattleAudioManager audioManager, IMissionViewModel missionViewModel) {
            mVisualizationManager = visualizationManager;
            mAudioManager = audioManager;
            mMissionViewModel = missionViewModel;
        }

        public override bool IsAllowedToTimeout() {
            return true;
        }

        public override void Execute() {
            ShowGameOutro();
            // The finish callback is stored instead of invoked here, because the item only
            // completes when Continue runs after the video's end event.
            mFinishCallback = GetFinishCallback();
        }

        private void ShowGameOutro()
        {
            mVisualizationManager.InputManager.SetSimulatedCursorVisible(false);

            IPrivivioUILayer overlayLayer = mVisualizationManager.InventoryUiManager.UiManager.GetLayer(PrivivioUILayerId.Overlay);
            mGameOutroPanelView = new GameOutroPanelView();
            overlayLayer.TransferObject(mGameOutroPanelView.gameObject);
            overlayLayer.MoveToFront(mGameOutroPanelView.gameObject);

            // The render texture matches the current screen size and has a 16-bit depth buffer.
            // The video player draws into it and the panel's image displays it.
            mRenderTexture = new RenderTexture(Screen.width, Screen.height, 16, RenderTextureFormat.ARGB32);
            mRenderTexture.name = "VisualizationItemVideoRenderTexture";

            mAudioManager.Load("Cutscenes");

            mGameOutroPanelView.TargetImage.texture = mRenderTexture;
            mGameOutroPanelView.VideoPlayer.targetTexture = mRenderTexture;
            mGameOutroPanelView.VideoPlayer.prepareCompleted += OnPrepareVideoComplete;
            mGameOutroPanelView.VideoPlayer.loopPointReached += VideoFinished;
            // Prepare is asynchronous, so playback starts in OnPrepareVideoComplete rather than
            // here.
            mGameOutroPanelView.VideoPlayer.Prepare();

            mAudioManager?.Push(AudioParameters.global, AudioParameters.GlobalState.cutscene);
        }

        private void OnPrepareVideoComplete(VideoPlayer source) {
            // The isPlaying check keeps a repeated prepare notification from restarting playback
            // or triggering the outro sound twice.
            if(!source.isPlaying) {
                mGameOutroPanelView.VideoPlayer.Play();
                TriggerAudioEvent();
            }
        }

        private void VideoFinished(VideoPlayer source)
        {
            Continue();
        }

        private void Continue() {
            // The panel's game object is destroyed and the reference cleared before the item
            // completes. This way nothing later reaches the destroyed view.
            UnityEngine.Object.Destroy(mGameOutroPanelView.gameObject);
            mGameOutroPanelView = null;
            mFinishCallback?.Invoke();
            // Quitting happens after the finish callback, with a null argument, followed by the
            // switch of the global audio state back to menu.
            mMissionViewModel.CampaignViewModel.OptionsMenu.QuitCampaign(null);
            mAudioManager?.Push(AudioParameters.global, AudioParameters.GlobalState.menu);
        }

        private void TriggerAudioEvent() {
            mAudioManager?.Trigger(AudioParameters.play_Outro);
        }
    }
}
