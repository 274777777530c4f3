/*
 * Applies the net health change to each agent picked by Target and shows damage and healing as
 * separate floating texts. Test scenes skip the update but still finish.
 */
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.Unity.Timelines.Interfaces;
using RENSAREN.Content.Utilities;
using RENSAREN.UnityCommons.Effects;
using RENSAREN.UnityCommons.Interfaces.Visualization;
using UnityEngine;

namespace RENSAREN.Content.Effects
{
    public class UpdateHPEffect : MonoBehaviour, IVisualEffect
    {
        public FilteredAgent Target;

        private VisualActivityParameters mParameters;

        public void Execute(ITimeline owningTimeline, object programmingEnvironment)
        {
            mParameters = EffectHelper.ToParameters(programmingEnvironment);
            if (!mParameters.InTestScene)
            {
                var targetItems = Target.FilterTarget(mParameters);
                targetItems.Apply(UpdateHP);
            }
            FinishTimeline(owningTimeline);
        }

        private void FinishTimeline(ITimeline owningTimeline)
        {
            owningTimeline.EffectFinished(this);
        }

        private void UpdateHP(ITimelineEntity target)
        {
            var damages = mParameters.GetStatusValueChangesForAgent(target.ID);
            // Damage counts up and healing counts down: Damage 10 with Heal 4 gives
            // ApplyDamage(6), and Heal larger than Damage gives a negative value.
            int hpDelta = 0;
            hpDelta += damages.Damage;
            hpDelta -= damages.Heal;
            // The texts show the raw Damage and Heal amounts, not the net delta, so both appear
            // when both are nonzero.
            if(damages.Damage!=0)
                FloatingTextUtilities.CreateFloatingText(target, damages.Damage, UnityCommons.Interfaces.Visualization.Utilities.FloatingTextStyle.Damage);
            if(damages.Heal!=0)
                FloatingTextUtilities.CreateFloatingText(target, damages.Heal, UnityCommons.Interfaces.Visualization.Utilities.FloatingTextStyle.Heal);
            target.ApplyDamage(hpDelta);
        }

        public void ResetAndDeactivate()
        {
        }
    }
}
