/*
 * Receives world map skill interactions (click, mouse over, mouse exit and click on self). It also
 * schedules IUpdatableTask work and sets skill info from an ISkillDefinitionProvider.
 */
using RENSAREN.Core.Compatibility.Timing;
using RENSAREN.Client.UIController.Skillbar;

namespace RENSAREN.Client.UIController.WorldMapUI.RestingSkills
{
	public interface IWorldMapSkillCallbacks
	{
		void OnClick(WorldMapSkill skill);
		void OnMouseOver(WorldMapSkill skill);
		void OnMouseExit(WorldMapSkill skill);
		void OnClickedSelf(WorldMapSkill skill);
		void Schedule(IUpdatableTask task);
		void SetSkillInfo(ISkillDefinitionProvider skill);
	}
}
