/*
 * A skill mode that reports whether it is active and is initialized with an ISelection.
 */
using RENSAREN.Client.Visualization;

namespace RENSAREN.Client.UIController.BattleUI
{
	public interface ISkillModus
	{
		bool IsActive();
		void Init(ISelection selection);
	}
}
