/*
 * Represents choosing a skill as an activity selection that carries the skill's id.
 */
using RENSAREN.Client.Interfaces.Visualization.Picker;

namespace RENSAREN.Client.Visualization.Agents
{
	public class SkillActivity : IActivitySelection
	{
	    public SkillActivity(int skillId)
	    {
	        SkillId = skillId;
	    }

		public int SkillId { get; private set; }
	}
}
