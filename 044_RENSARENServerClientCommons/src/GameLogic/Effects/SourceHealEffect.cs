using System.Collections.Generic;
using Dalvevio.Core.Compatibility;
using Dalvevio.GameLogic.Effects;
using Dalvevio.GameLogic.Framework;
using JsonFx.Json;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;
using RENSAREN.ServerClientCommons.Interfaces.GameLogic;

namespace RENSAREN.ServerClientCommons.GameLogic.Effects
{
    /// <summary>
    ///     Represents an effect that heals the target.
    /// </summary>
    public class SourceHealEffect : ASourceEffect
    {
        #region Attributes

        /// <summary>
        ///     Gets or sets the amount of HP that are healed.
        /// </summary>
        public int HealAmount { get; set; }

        /// <summary>
        /// Reported with the heal feedback; defaults to None.
        /// </summary>
        public HealingContext Context { get; set; }
        #endregion

        /// <summary>
        ///     Initializes a new instance of <see cref="SourceHealEffect" />.
        /// </summary>
        public SourceHealEffect():
            // for reflection-free object creation
            base(GameLogicIDs.CombatFormulaIdentifiers.HealEffect)
        {
            Context = HealingContext.None;
        }

        /// <summary>
        ///     Applies this effect to <paramref name="composite"/> in a certain context.
        /// </summary>
        /// <param name="composite">The target <see cref="IIdentifiableComposite"/> that the effect is applied to.</param>
        /// <param name="context">The context that encapsulates information provided by the source.</param>
        protected override void ApplyTo(IIdentifiableComposite composite, ActivityParameters context)
        {
            // Reads the health value directly so it can be checked before any change is made.
            IStatusValueContainer statusValueContainer = composite.SingleComponent<IStatusValueContainer>();
            IStatusValue hp = statusValueContainer[StatusValueDefinitions.Health];

            // A target at zero health is not healed and gets no feedback, so healing cannot revive
            // it. The cast truncates, so health below 1 also counts as zero.
            if ((int) hp.Current == 0)
                return;

            // The actual delta may be less than HealAmount if health is capped.
            StatusValueChangedFeedback feedback = hp.Modify(HealAmount);

            context.EffectFeedbackBuilder.AddLogicEffectFeedback((int) composite.Id, new HealEffectFeedback((int) feedback.ActualDelta, (int) feedback.CurrentValue, Context));
        }

        /// <summary>
        ///     Represents additional members besides <see cref="EffectBase.Id"/>.
        /// </summary>
        protected override IEnumerable<KeyValuePair<string, SerializableMember>> AdditionalMembers
        {
            get
            {
                // The order of entries follows the yield order: HealAmount, then Context.
                yield return new KeyValuePair<string, SerializableMember>("HealAmount", new SerializableMember(this, "HealAmount"));
                yield return new KeyValuePair<string, SerializableMember>("Context", new SerializableMember(this, "Context"));
            }
        }
    }
}
