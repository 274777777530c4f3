/*
 * Defines one disposable part of the area-of-effect skill preview, drawn from a parameter object
 * and removed by Clear.
 */
using System;

namespace RENSAREN.Client.Interfaces.Visualization.Picker
{
    public interface IAoESkillSelectionVisualizationPart: IDisposable
    {
        void Visualize(AoESkillSelectionVisualizationParameters visualizationParameters);
        void Clear();
    }
}
