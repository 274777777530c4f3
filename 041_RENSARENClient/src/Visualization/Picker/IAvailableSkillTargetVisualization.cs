using RENSAREN.Client.Selection;
using RENSAREN.Client.Visualization.Agents;
using System;

namespace RENSAREN.Client.Visualization.Picker
{
	/// <summary> 
	/// Shows which targets are possible for a given skill
	/// </summary>
	public interface IAvailableSkillTargetVisualization : IDisposable
	{
		/// <summary>
		/// Draws the skill's valid targets for the active entity; TurnOff removes the drawing.
		/// </summary>
		void VisualizeAvailableTargets( IGenericVisualEntity activeEntity, IActiveSkill activeSkill );
        void TurnOff();
		void ResetSkillSuccesPreview(IGenericVisualEntity activeEntity, IActiveSkill activeSkill);
	}
}
