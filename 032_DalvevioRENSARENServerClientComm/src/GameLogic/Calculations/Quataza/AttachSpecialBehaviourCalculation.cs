/*
 * Attaches or detaches a special behaviour on an entity, taking both the behaviour name and the
 * on/off choice from the trigger activity context. RequiredContextEntries declares those two keys.
 * The calculation reads them as strings for each entity, and the result passes them to the factory
 * as a visualization item.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TriggerActivity;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class AttachSpecialBehaviourCalculation : ASharedEntityCalculation
    {
        public override IEnumerable<string> RequiredContextEntries
        {
            get
            {
                // Names exactly the two keys that GenerateCalculationResult reads; a new array is
                // built on each read.
                return new string[]
                {
                    ContextEntries.SpecialBehaviour,
                    ContextEntries.AttachSpecialBehaviourBool
                };
            }
        }

        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, Entity entity)
        {
            return new AttachSpecialBehaviourCalculationResult(entity,
                calculationParameters.SourceWorkspace.TriggerActivityContext.GetString(ContextEntries.SpecialBehaviour),
                calculationParameters.SourceWorkspace.TriggerActivityContext.GetString(ContextEntries.AttachSpecialBehaviourBool));
        }
    }

    public class AttachSpecialBehaviourCalculationResult : ACalculationResult
    {
        private readonly string mBehaviour;
        private bool mAttachBehaviour;
        public AttachSpecialBehaviourCalculationResult(Entity entity, string behaviour, string attachBehaviour) : base(entity)
        {
            mBehaviour = behaviour;
            // Only the exact lowercase string "true" turns attaching on; "True", "1" or null all
            // give false.
            mAttachBehaviour = attachBehaviour == "true";
        }

        public override IVisualizationItem CreateVisualizationItem(IVisualizationItemFactory visualizationItemFactory)
        {
            return visualizationItemFactory.CreateAttachSpecialBehaviourVisualizationItem(Target, mBehaviour, mAttachBehaviour);
        }
    }
}
