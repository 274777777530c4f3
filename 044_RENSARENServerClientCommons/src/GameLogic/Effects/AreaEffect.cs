/*
 * Effect that applies a wrapped inner effect across an area of effect computed earlier. It fetches
 * the AreaOfEffectSimulationResult from the activity workspace and passes it, together with the
 * inner effect and the activity parameters, to the gameworld's area-of-effect evaluator. The inner
 * effect is serialized as the single extra member.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.AreaOfEffect;
using Dalvevio.GameLogic.Effects;
using JsonFx.Json;

namespace RENSAREN.ServerClientCommons.GameLogic.Effects
{

    public class AreaEffect : RENSAREN.ServerClientCommons.Interfaces.Gameworld.AnEffect
    {
        private IEffect<ActivityParameters> _effect;

        public IEffect<ActivityParameters> Effect
        {
            get { return _effect; }
            set { _effect = value; }
        }

        public AreaEffect()
            : base(GameLogicIDs.CombatFormulaIdentifiers.AreaEffect)
        {
            // Starts with a NullEffect, so an AreaEffect built without data holds an effect object
            // rather than null.
            Effect = new NullEffect<ActivityParameters>();
        }

        protected override IEnumerable<KeyValuePair<string, SerializableMember>> AdditionalMembers
        {
            get { return new System.Collections.Generic.Dictionary<string, JsonFx.Json.SerializableMember>(){{"Effect", new JsonFx.Json.SerializableMember(this, "Effect")}}; }
        }

        public override void ApplyTo(ActivityParameters activityParameters)
        {
            // The area comes from a simulation result stored in the workspace. This effect
            // therefore depends on that result being placed there earlier in the activity.
            var feedback = activityParameters.Workspace.SingleComponent<AreaOfEffectSimulationResult>();
            IAreaOfEffectEvaluator evaluator = activityParameters.GameworldInstance.AreaOfEffectEvaluator;
            evaluator.ApplyEffectToSimulatedArea(feedback, Effect, activityParameters);
        }


    }
}
