using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility;
using Dalvevio.GameLogic.Conditions;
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
    ///     Represent the costs for casting an ability in an enhanced shell.    
    /// </summary>
    public class SourceCoreAetherShellCost : ASourceCoreCost
    {
        #region Attributes

        /// <summary>
        ///     Gets or sets the amount of aether to consume.
        /// </summary>
        public int AetherToConsume { get; set; }
        #endregion

        /// <summary>
        ///     Initializes a new instance of <see cref="SourceCoreAetherShellCost"/> class.
        /// </summary>
        public SourceCoreAetherShellCost():
            // for reflection-free object creation
            base(GameLogicIDs.CombatFormulaIdentifiers.SourceAetherShellCost)
        {
        }

        /// <summary>
        ///     Represents additional members besides <see cref="EffectBase.Id"/>.
        /// </summary>
        protected override IEnumerable<KeyValuePair<string, SerializableMember>> AdditionalMembers
        {
            get
            {
                // The key must match the property name for SerializableMember binding.
                return new Dictionary<string, SerializableMember>
                {
                    {
                        "AetherToConsume", new SerializableMember(this, "AetherToConsume")
                    }
                };
            }
        }

        /// <summary>
        /// Both the aether amount and an available shell for this activity are required; the aether
        /// check runs first and short-circuits.
        /// </summary>
        protected override bool CanBeAffordedBy(IIdentifiableComposite composite, ActivityParameters activityParameters)
        {
            return CanAffordAether(composite) && IsActivityAvailable((int) composite.Id, activityParameters);
        }
        

        /// <summary>
        ///     Checks whether the target can afford the given aether cost.
        /// </summary>
        /// <param name="composite">The composite to test with.</param>
        private bool CanAffordAether(IComposite composite)
        {
            // Checks whether subtracting AetherToConsume from the aether status value is allowed, without
            // changing anything.
            return new StatusValueOperationCondition(StatusValueDefinitions.Aether, -AetherToConsume).IsFulfilledBy(composite);
        }

        /// <summary>
        ///     Answers whether the activity the test is associated with is available to the specified core.
        /// </summary>
        /// <param name="coreId">The ID of the core for which to deliver the answer.</param>
        /// <param name="activityParameters">The parameters for the test.</param>
        /// <returns>Whether the activity is currently available to the core.</returns>
        private static bool IsActivityAvailable(int coreId, ActivityParameters activityParameters)
        {
            // Checks the active player's shells for this activity; the core ID is not used.
            return activityParameters.ActivePlayerMetaGameplay.HasShell(activityParameters.ActivityId);
        }

        protected override void DeductFrom(IIdentifiableComposite composite, ActivityParameters context)
        {

            // Direct cast and First assume the first operation feedback is a
            // StatusValueChangedFeedback; otherwise it throws.
            var feedback = (StatusValueChangedFeedback)new StatusValueOperation(StatusValueDefinitions.Aether, -AetherToConsume).ApplyTo(composite).First();

            // The delta is negated so the consumed amount is reported as positive.
            context.EffectFeedbackBuilder.AddLogicEffectFeedback((int)composite.Id, new ConsumeAetherEffectFeedback(-feedback.ActualDelta, (int)feedback.CurrentValue));

            // The shell is used only after the aether has been deducted and reported.
            context.ActivePlayerMetaGameplay.UseShell(context.ActivityId);
        }
    }
}
