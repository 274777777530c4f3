/*
 * Editor condition asset that holds a list of status value conditions and a combination function,
 * and converts them into a StatusValueScriptConditionDefinition.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization.ScriptConditions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;

namespace RENSAREN.UnityCommons.Gameplay.TriggerScriptItemConditions
{
    public class StatusValueScriptCondition : AnEditorTriggerScriptItemCondition
    {
        public StatusValueScriptConditionDefinition.CombinationFunction Combination;

        public List<EditableStatusValueCondition> StatusValueConditions = new List<EditableStatusValueCondition>();

        public override AScriptConditionDefinition CreateLogicDefinition()
        {
            // ToArray copies each entry into a new StatusValueTriggerCondition at call time, so
            // later edits to the list do not change a definition already created.
            return new StatusValueScriptConditionDefinition
            {
                Combination = this.Combination,
                StatusValueConditions = this.StatusValueConditions.Select(c => new StatusValueTriggerCondition
                {
                    StatusValue = c.StatusValue,
                    Treshold = c.Treshold,
                    Comparison = c.Comparison,
                    Target = c.Target
                }).ToArray()
            };
        }
    }
}
