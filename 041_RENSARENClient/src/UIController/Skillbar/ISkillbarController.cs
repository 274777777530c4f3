/*
 * Sets skill info from a provider or from the active skill, sets a dry-run target visual entity,
 * and selects the default skill.
 */
using RENSAREN.Client.Visualization.Agents;

namespace RENSAREN.Client.UIController.Skillbar
{
	public interface ISkillbarController
	{
		void SetSkillInfo(ISkillDefinitionProvider skill);
		void SetSkillInfoFromActiveSkill();
		void SetDryRunTarget(IGenericVisualEntity entity);
		void SelectDefaultSkill();
	}
}
