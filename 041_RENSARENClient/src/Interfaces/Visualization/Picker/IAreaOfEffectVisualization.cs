/*
 * Shows the area that an area-of-effect skill covers for an entity at a given anchor cell, and
 * TurnOff hides it again.
 */
using RENSAREN.Client.Interfaces.Visualization.Agents;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;
using System;

namespace RENSAREN.Client.Interfaces.Visualization.Picker
{
    public interface IAreaOfEffectVisualization : IDisposable
    {
        void VisualizeAreaOfEffect(IVisualEntity activeEntity, RuntimeSkillData skill, IntVector2D anchor);
        void TurnOff();
    }
}
