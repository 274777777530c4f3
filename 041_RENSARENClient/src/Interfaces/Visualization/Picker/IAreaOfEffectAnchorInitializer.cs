/*
 * Computes an anchor cell for an area-of-effect skill from the acting entity and the skill.
 */
using RENSAREN.Client.Interfaces.Visualization.Agents;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

namespace RENSAREN.Client.Interfaces.Visualization.Picker
{
    public interface IAreaOfEffectAnchorInitializer
    {
        IntVector2D GetPosition(IVisualEntity activeEntity, RuntimeSkillData skill);
    }
}
