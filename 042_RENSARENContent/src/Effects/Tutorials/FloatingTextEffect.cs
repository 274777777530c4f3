/*
 * Shows a floating number over each target for its status change in Context, without applying that
 * change to the target. Each nonzero delta gets one text, styled according to Context.
 */
using Dalvevio.Unity.Timelines.Interfaces;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;
using RENSAREN.UnityCommons.Effects;
using RENSAREN.UnityCommons.Interfaces.Visualization;
using RENSAREN.UnityCommons.Interfaces.Visualization.Utilities;
using UnityEngine;

namespace RENSAREN.Content.Effects.Tutorials
{
    public class FloatingTextEffect : MonoBehaviour, IVisualEffect
    {
        public DamageContext Context;

        public void Execute(ITimeline owningTimeline, object programmingEnvironment)
        {
            VisualActivityParameters param = EffectHelper.ToParameters(programmingEnvironment);
            foreach (var target in param.Targets)
            {
                // A delta of 0 shows nothing, so targets left untouched in this Context get no
                // text.
                int healthDelta = param.GetStatusValueChangesForAgent(target.ID, Context);
                if (healthDelta != 0)
                    Utilities.FloatingTextUtilities.CreateFloatingText(target, healthDelta, GetFloatingTextStyle());
            }
            owningTimeline.EffectFinished(this);
        }
        private FloatingTextStyle GetFloatingTextStyle()
        {
            // Special, Friendly and Hostile have their own styles; every other value, Suicide
            // included, falls back to Default.
            switch (Context)
            {
                case DamageContext.Special: return FloatingTextStyle.SfxCombat;
                case DamageContext.Friendly: return FloatingTextStyle.SfxFriendly;
                case DamageContext.Hostile: return FloatingTextStyle.SfxHostile;
                default: return FloatingTextStyle.Default;
            }
        }

        public void ResetAndDeactivate()
        {
        }
    }
}
