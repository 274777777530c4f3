/*
 * State of a skill button, numbered from 0 (Normal) to 3 (InactiveHighlight).
 */
namespace RENSAREN.Client.UserInterface
{
	public enum SkillButtonState
	{
		Normal,
		Selected,
		Inactive,
		InactiveHighlight
	}
}
