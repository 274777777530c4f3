/*
 * Maps the hit area in the effect context to an animator hit type, writes it into the target's
 * HitType int parameter and then finishes at once.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.Animations;
using Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.Animations.Parameters;
using RENSAREN.UnityCommons.Animation;
using UnityEngine;

namespace RENSAREN.UnityCommons.Effects.Timelines
{
    public class SetHitTypeEffect : AVisualEffect
    {
        protected override void Execute()
        {
            // The value stays 0 when the context has no hit area. With a hit area that has no
            // mapping, 0 is written and a warning is logged.
            int hitTypeValue = 0;

            var hitArea = VisualEffectParameters.Context.Get<TargetHitAreaComponent>();
            if (hitArea != null && !HitTypeMapping.HitTypeMappings.TryGetValue(hitArea.Id, out hitTypeValue))
            {
                Debug.LogWarning(
                    $"Mapping for {GameLogicIDs.GetShortPropertyName(hitArea.Id)} to HitType in Animator not found!");
            }

            TargetObjectController.AnimatorController.ApplyChange(
                    new AnimatorParameterChangeInt(
                                               new AnimatorParameterInt(AnimatorParameters.HitType.Name), hitTypeValue));
            FinishEffect();
        }
    }
}
