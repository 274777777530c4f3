/*
 * Shows which targets a skill can reach for the active entity, and TurnOff hides that display.
 */
using RENSAREN.Client.Interfaces.Visualization.Agents;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;
using System;


namespace RENSAREN.Client.Interfaces.Visualization.Picker
{
    public interface IAttackRangeVisualization : IDisposable
    {
        void VisualizeAvailableTargets(IVisualEntity activeEntity, RuntimeSkillData skill);


        void TurnOff();
    }
}
