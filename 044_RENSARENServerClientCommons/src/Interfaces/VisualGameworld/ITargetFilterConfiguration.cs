/*
 * Target side flags, plus a filter that turns a parameter source and a visualization hint into a
 * sequence of ints.
 */
using System.Collections.Generic;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;

namespace RENSAREN.ServerClientCommons.Interfaces.VisualGameworld {
    [System.Flags]
    public enum SkillTargetType {
        Ally   = 0x01,
		Enemy  = 0x02,
		/// <summary>
		/// All is Ally | Enemy, so 0x01 | 0x02 = 0x03.
		/// </summary>
		All    = Ally | Enemy,
    }

    public interface ITargetFilterConfiguration {
        IEnumerable<int> ApplyTo(IVisualActivityParameterSource visualActivityParameterSource, string visualizationHint);
        bool SupportsVisualizationHint { get; }
    }
}
