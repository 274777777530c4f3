/*
 * Applies aether gains and losses to the agents picked by Target and shows them as floating text.
 * The changes come from the context-specific query when UseAetherContext is set, and from the
 * general status changes otherwise. Gain and Loss each switch one side on or off. Nothing is
 * applied in a test scene, but the effect still finishes.
 */
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.Unity.Timelines.Interfaces;
using RENSAREN.Content.Utilities;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;
using RENSAREN.UnityCommons.Effects;
using RENSAREN.UnityCommons.Interfaces.Visualization;
using UnityEngine;

namespace RENSAREN.Content.Effects
{
    public class UpdateAetherEffect : MonoBehaviour, IVisualEffect
    {
        public AetherContext AetherContext;
        public bool IgnoreSelectedAetherContext;
        public FilteredAgent Target;
        public bool UseAetherContext;
        public bool Gain = true;
        public bool Loss = true;
        
        /// <summary>
        /// Stored in Execute so that UpdateAether, which is passed as a method group to Apply, can
        /// read it.
        /// </summary>
        private VisualActivityParameters mParameters;

        public void Execute(ITimeline owningTimeline, object programmingEnvironment)
        {
            mParameters = EffectHelper.ToParameters(programmingEnvironment);

            if (!mParameters.InTestScene)
            {
                var targetItems = Target.FilterTarget(mParameters);
                targetItems.Apply(UpdateAether);
            }
            owningTimeline.EffectFinished(this);
        }

        private void UpdateAether(ITimelineEntity target)
        {
            var damages = UseAetherContext ? mParameters.GetAetherChangesForAgent(target.ID, AetherContext, IgnoreSelectedAetherContext) : mParameters.GetStatusValueChangesForAgent(target.ID);
            int aetherDelta = 0;
            // The net change is gain minus loss: with AetherGain 5 and AetherLoss 3 the delta is
            // 2, and with Loss off it is 5.
            if (Gain)
                aetherDelta += damages.AetherGain;
            if (Loss)
                aetherDelta -= damages.AetherLoss;
            if (Gain)
            {
                if (damages.AetherGain > 0)
                    FloatingTextUtilities.CreateFloatingText(target, damages.AetherGain,
                        UnityCommons.Interfaces.Visualization.Utilities.FloatingTextStyle.AetherGain);
                // A negative gain is shown in the loss style, while AetherLoss is shown as its own
                // value in the loss style.
                if (damages.AetherGain < 0)
                    FloatingTextUtilities.CreateFloatingText(target, damages.AetherGain,
                        UnityCommons.Interfaces.Visualization.Utilities.FloatingTextStyle.AetherLoss);
            }
            if (Loss && damages.AetherLoss != 0)
                FloatingTextUtilities.CreateFloatingText(target, damages.AetherLoss,
                    UnityCommons.Interfaces.Visualization.Utilities.FloatingTextStyle.AetherLoss);
            target.ApplyAetherGain(aetherDelta);
        }

        public void ResetAndDeactivate()
        {
        }
    }
}
