using System.Collections.Generic;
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
    ///     Represents an effect that restores the power of a core.
    /// </summary>
    public class SourceCoreReceivePowerEffect : ASourceCoreEffect
    {
        #region Attributes

        /// <summary>
        ///     Gets or sets the feedback factory for the aether transfer.
        /// </summary>
        public ICoreAtherTransferEffectFeedbackFactory AetherTransferFeedbackFactory { get; set; }

        /// <summary>
        ///     Gets or sets the constant power.
        /// </summary>
        public int ConstantPower { get; set; }

        /// <summary>
        /// Reported with the aether feedback; defaults to the source core gaining aether.
        /// </summary>
        public AetherContext Context { get; set; }
        #endregion

        /// <summary>
        ///     Initializes a new instance of <see cref="SourceCoreReceivePowerEffect"/>.
        /// </summary>
        public SourceCoreReceivePowerEffect():
            // for reflection-free object creation
            base(GameLogicIDs.CombatFormulaIdentifiers.ReceiveRageEffect)
        {
            Context = AetherContext.SourceCoreGainAether;
        }

        /// <summary>
        ///     Represents additional members besides <see cref="EffectBase.Id"/>.
        /// </summary>
        protected override IEnumerable<KeyValuePair<string, SerializableMember>> AdditionalMembers
        {
            get
            {
                // The factory is serialized with the other settings, so a configured transfer
                // visual survives a round trip.
                return new Dictionary<string, SerializableMember>
                {
                    {
                        "ConstantPower", new SerializableMember(this, "ConstantPower")
                    },
                    {
                        "AetherTransferFeedbackFactory", new SerializableMember(this, "AetherTransferFeedbackFactory")
                    },
                    {
                        "Context", new SerializableMember(this, "Context")
                    }
                };
            }
        }

        /// <summary>
        ///     Applies this effect to <paramref name="composite"/> in a certain context.
        /// </summary>
        /// <param name="composite">The target <see cref="IIdentifiableComposite"/> that the effect is applied to.</param>
        /// <param name="context">The context that encapsulates information provided by the source.</param>
        protected override void ApplyTo(IIdentifiableComposite composite, ActivityParameters context)
        {
            // The feedback carries the actual applied change, which may be less than ConstantPower
            // when the value is clamped.
            StatusValueChangedFeedback feedback = new StatusValueOperation(StatusValueDefinitions.Aether, ConstantPower).ApplyAndExtractFeedback(composite);

            // The received-aether feedback is always added before the optional transfer feedback,
            // so consumers see them in that order.
            context.EffectFeedbackBuilder.AddLogicEffectFeedback((int) composite.Id, new ReceivedAetherEffectFeedback((int) feedback.ActualDelta, (int) feedback.CurrentValue, Context));
            // The factory is optional; when it is null, only the received-aether feedback is
            // emitted.
            if (AetherTransferFeedbackFactory != null)
                context.EffectFeedbackBuilder.AddLogicEffectFeedback((int)composite.Id,
                    AetherTransferFeedbackFactory.Create(Id, context));
        }
    }
}
