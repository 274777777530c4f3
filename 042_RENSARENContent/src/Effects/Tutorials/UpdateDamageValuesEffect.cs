/*
 * Applies each target's health change for Context, shows it as floating text, and can tell the
 * activity to finish early. In a test scene nothing is shown or applied and no early-finish call
 * is made, yet the effect still reports finished. GetFloatingTextStyle maps Context to a text
 * style, and here Suicide gets a style of its own.
 */
using Dalvevio.Unity.Timelines.Interfaces;
using RENSAREN.UnityCommons.Effects;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;
using RENSAREN.UnityCommons.Interfaces.Visualization;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using RENSAREN.UnityCommons.Interfaces.Visualization.Utilities;
using UnityEngine;

namespace RENSAREN.Content.Effects.Tutorials
{
    [UsedImplicitly]
    public class UpdateDamageValuesEffect : MonoBehaviour, IVisualEffect
    {
        public bool InvokePrematureFinishCallback = true;
        public DamageContext Context;
        
        public void Execute(ITimeline owningTimeline, object programmingEnvironment)
        {
            VisualActivityParameters param = EffectHelper.ToParameters(programmingEnvironment);
            if (!param.InTestScene)
            {
                foreach (var target in param.Targets)
                {
                    // The delta is passed to ApplyDamage even when it is 0; only the floating text
                    // is skipped for 0.
                    int healthDelta = param.GetStatusValueChangesForAgent(target.ID, Context);
                    if(healthDelta!=0)
                        Utilities.FloatingTextUtilities.CreateFloatingText(target, healthDelta, GetFloatingTextStyle());
                    target.ApplyDamage(healthDelta);
                }
                // This runs after every target has been updated, so the activity is told to finish
                // early only once its changes are applied.
                if (InvokePrematureFinishCallback)
                    param.InvokePrematureFinishCallback();
            }
            Finish(owningTimeline);
        }
        private FloatingTextStyle GetFloatingTextStyle()
        {
            switch (Context)
            {
                case DamageContext.Suicide: return FloatingTextStyle.SfxSuicide;
                case DamageContext.Special: return FloatingTextStyle.SfxCombat;
                case DamageContext.Friendly: return FloatingTextStyle.SfxFriendly;
                case DamageContext.Hostile: return FloatingTextStyle.SfxHostile;
                default: return FloatingTextStyle.Default;
            }
        }

        private void Finish(ITimeline owningTimeline)
        {
            owningTimeline.EffectFinished(this);
        }

        public void ResetAndDeactivate()
        {
        }
    }
}
