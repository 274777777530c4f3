/*
 * Message that a skill activation started, holding the source and affected entities. The affected
 * sequence is copied to an array at construction, so it is enumerated only once.
 */
using System.Collections.Generic;
using System.Linq;
using RENSAREN.Client.Interfaces.Visualization.Agents;

namespace RENSAREN.Client.Visualization.Messages
{
	using IVisualEntity = RENSAREN.Client.Interfaces.Visualization.Agents.IVisualEntity;
	public class StartedSkillActivationMessage
	{
		public StartedSkillActivationMessage(IVisualEntity sourceEntity, IEnumerable<IVisualEntity> affectedEntities)
		{
			SourceEntity = sourceEntity;
			AffectedEntities = affectedEntities.ToArray();
		}

		public IVisualEntity SourceEntity { get; private set; }

		public IVisualEntity[] AffectedEntities { get; private set; }
	}
}
