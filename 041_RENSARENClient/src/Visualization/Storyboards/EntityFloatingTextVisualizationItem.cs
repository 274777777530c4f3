/*
 * Shows floating text above an entity's visual through the scene's FloatingTextManager. Text is
 * suppressed while the main camera's cinematic scope is enabled, and an entity without a
 * registered visual logs an error instead. A flag decides whether the item's finish callback is
 * handed to the text, so that the item waits for it.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.Client.Visualization.FloatingTexts;
using RENSAREN.Core.Compatibility.Logging;

namespace RENSAREN.Client.Visualization.Storyboards
{
    public class EntityFloatingTextVisualizationItem : AVisualizationItem
    {
        private readonly bool mCallbackWaitForFinish;
        private readonly Entity mEntity;
        private readonly IScene mScene;
        private readonly string mStyle;
        private readonly string mText;

        public override string ToString()
        {
            return $"{nameof(EntityFloatingTextVisualizationItem)}(entity: {mEntity}, style: '{mStyle}', text: '{mText}')";
        }

        public EntityFloatingTextVisualizationItem(IScene scene, Entity entity, string text, string style, bool callbackWaitForFinish = false)
        {
            mScene = scene;
            mEntity = entity;
            mText = text;
            mStyle = style;
            mCallbackWaitForFinish = callbackWaitForFinish;
        }
        public override void Execute()
        {
            // No text is shown during cinematic scope. The null check means a scene without a main
            // camera still goes on to the lookup below.
            if (mScene?.MainCamera != null)
                if (mScene.MainCamera.CinematicScopeEnabled)
                    return;

            // TryGet lets a missing visual be logged and skipped instead of throwing.
            if (!mScene.VisualEntityRegistry.TryGet(mEntity.Id, out IVisualEntity visualEntity))
            {
                Logger.Default.Error($"{nameof(EntityFloatingTextVisualizationItem)}: Not able to execute floating text {mText} for {mEntity} .");
                return;
            }

            // Only when waiting is requested does the text get the finish callback. Otherwise it
            // receives null, and completion does not depend on the text.
            if (mCallbackWaitForFinish)
                mScene.FloatingTextManager.ShowFloatingText(new FloatingTextParameters(mText, mStyle, GetFinishCallback(), visualEntity));
            else
                mScene.FloatingTextManager.ShowFloatingText(new FloatingTextParameters(mText, mStyle, null, visualEntity));
        }
    }
}
