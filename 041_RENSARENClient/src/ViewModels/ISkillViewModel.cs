/*
 * Wraps a single skill definition as a navigable UI element.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using RENSAREN.Client.UserInterface.ViewModels.Common;

namespace RENSAREN.Client.ViewModels
{
	public interface ISkillViewModel : INavigableViewModel
	{
		SkillDefinition SkillDefinition { get; }
	}
}
