/*
 * Holds the anchor cell of an area-of-effect skill. SelectSkill starts it for an entity and a
 * skill, DeselectSkill ends it, and AnchorPosition reports the current cell.
 */
using RENSAREN.Client.Interfaces.Visualization.Agents;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

namespace RENSAREN.Client.Interfaces.Visualization.Picker
{
    public interface IAreaOfEffectAnchorController : System.IDisposable
    {
        IntVector2D AnchorPosition { get; }
        void SelectSkill(IVisualEntity activeEntity, RuntimeSkillData activeSkill);
        void DeselectSkill();
    }
}
