/*
 * Defines one disposable part of the skill range display, drawn from a parameter object and
 * removed by Clear.
 */
using System;

namespace RENSAREN.Client.Interfaces.Visualization.Picker
{
    public interface IAttackRangeVisualizationPart : IDisposable
    {
        void Visualize(SkillSelectionVisualizationParameters visualizationParameters);
        void Clear();
    }
}
