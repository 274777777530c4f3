/*
 * Shows a floating text with a given style at a fixed world position. Nothing is shown while the
 * main camera's cinematic scope is enabled.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using RENSAREN.Client.Visualization.FloatingTexts;
using UnityEngine;

namespace RENSAREN.Client.Visualization.Storyboards
{
    public class PositionFloatingTextVisualizationItem : AVisualizationItem
    {
        private readonly bool mCallbackWaitForFinish;
        private readonly IScene mScene;
        private readonly string mStyle;
        private readonly Vector3 mTargetPosition;
        private readonly string mText;
        
        public PositionFloatingTextVisualizationItem(IScene scene, Vector3 targetPosition, string text, string style, bool callbackWaitForFinish = false)
        {
            mScene = scene;
            mTargetPosition = targetPosition;
            mText = text;
            mStyle = style;
            mCallbackWaitForFinish = callbackWaitForFinish;
        }

        public override void Execute()
        {
            // While a cinematic is active the text is dropped, not queued.
            if (mScene.MainCamera.CinematicScopeEnabled)
                return;

            // Only with callbackWaitForFinish is the finish callback handed to the floating text,
            // so the item then completes when the text does; otherwise no callback is passed.
            if (mCallbackWaitForFinish)
                mScene.FloatingTextManager.ShowFloatingText(new FloatingTextParameters(mText, mStyle, GetFinishCallback(),null, mTargetPosition));
            else
                mScene.FloatingTextManager.ShowFloatingText(new FloatingTextParameters(mText, mStyle, null, null, mTargetPosition));
        }
    }
}
