using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility;
using Dalvevio.GameLogic.Effects;
using Dalvevio.GameLogic.Framework;
using Dalvevio.GameLogic.Operations;
using JsonFx.Json;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;
using RENSAREN.ServerClientCommons.Interfaces.GameLogic;

namespace RENSAREN.ServerClientCommons.GameLogic.Effects
{
    /// <summary>
    ///     An effect representing damage through primary or skill attacks from a meleer or ranged weapon monster or buffs.
    /// </summary>
    public class SourceDamageEffect : ASourceEffect
    {
        #region Public attributes

        /// <summary>
        ///     The damage that is taken.
        /// </summary>
        public int Damage { get; set; }

        /// <summary>
        /// Passed through to the damage feedback; defaults to skill damage.
        /// </summary>
        public DamageContext Context { get; set; }
        #endregion

        /// <summary>
        ///     Initializes a new instance of <see cref="SourceDamageEffect" />.
        /// </summary>
        public SourceDamageEffect():
            // for reflection-free object creation
            base(GameLogicIDs.CombatFormulaIdentifiers.DamageEffect)
        {
            Context = DamageContext.SkillDamage;
        }

        /// <summary>
        ///     Applies this effect to <paramref name="composite"/> in a certain context.
        /// </summary>
        /// <param name="composite">The target <see cref="IIdentifiableComposite"/> that the effect is applied to.</param>
        /// <param name="context">The context that encapsulates information provided by the source.</param>
        protected override void ApplyTo(IIdentifiableComposite composite, ActivityParameters context)
        {
            // The operation may clamp, so the real change can differ from Damage; for example, 30
            // damage on 12 health gives an actual delta of -12.
            IEnumerable<AnOperationFeedback> operationFeedbacks = new StatusValueOperation(StatusValueDefinitions.Health, -Damage).ApplyTo(composite);

            // First throws if the operation yields no status value feedback.
            StatusValueChangedFeedback statusValueFeedback = operationFeedbacks.OfType<StatusValueChangedFeedback>().First();

            // The delta is negated so the feedback shows positive damage taken, and the remaining
            // health is cut to an int.
            context.EffectFeedbackBuilder.AddLogicEffectFeedback((int) composite.Id, new DamageEffectFeedback("DirectDamage", -statusValueFeedback.ActualDelta, (int) statusValueFeedback.CurrentValue, StatisticsDamageReason.DirectDamage, Context));
        }

        /// <summary>
        ///     Represents additional members besides <see cref="EffectBase.Id"/>.
        /// </summary>
        protected override IEnumerable<KeyValuePair<string, SerializableMember>> AdditionalMembers
        {
            get
            {
                // Keys must match the property names, because SerializableMember binds by name.
                return new Dictionary<string, SerializableMember>
                {
                    {
                        "Damage", new SerializableMember(this, "Damage")
                    },
                    {
                        "Context", new SerializableMember(this, "Context")
                    }
                };
            }
        }
    }

    
}
