/*
 * An IAvailableSkillTargetVisualization whose members all do nothing. Passing it where a target
 * visualization is required means no available targets or success previews are drawn.
 */
using RENSAREN.Client.Selection;
using RENSAREN.Client.Visualization.Agents;

namespace RENSAREN.Client.Visualization.Picker
{
    public class AvailableSkillTargetNullVisualization : IAvailableSkillTargetVisualization
    {
        public void Dispose()
        {
        }

        public void VisualizeAvailableTargets(IGenericVisualEntity activeEntity, IActiveSkill activeSkill)
        {
        }

        public void TurnOff()
        {
        }

        public void ResetSkillSuccesPreview(IGenericVisualEntity activeEntity, IActiveSkill activeSkill)
        {
        }
    }
}
