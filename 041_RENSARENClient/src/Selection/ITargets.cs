/*
 * Manages the evaluated targets and the current one, under a TargetMode held in an observable
 * variable. GetPrevious, GetNext and GetFirst step through the targets, and ordered successful
 * results are exposed. HasSuccessfullTargetResults checks a target by either its visual or its
 * game-world entity. OnTargetsUpdated signals changes, and the owner disposes the object.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Visualization.Agents;
using System;
using System.Collections.Generic;

namespace RENSAREN.Client.Selection
{
	public interface ITargets : IDisposable
	{
		event EventHandler OnTargetsUpdated;

		ISelectedTarget CurrentTarget { get; }
		ObservableVariable<TargetMode> CurrentTargetMode { get; }

		void SetMode(TargetMode mode);
		void SetCurrentTarget(IGenericVisualEntity newTarget);
		void SetDefaultTarget();

		IEnumerable<KeyValuePair<IGenericVisualEntity, ActivityEvaluationResult>> OrderedSuccessfullResults { get; }
		SkillTargetResults<IGenericVisualEntity> Results { get; }

		IGenericVisualEntity GetPrevious();
		IGenericVisualEntity GetNext();
		IGenericVisualEntity GetFirst();
		IGenericVisualEntity TryGetFirstSuccessfullTarget(SkillDefinition skill);
		bool HasSuccessfullTargetResults(IGenericVisualEntity target);
		bool HasSuccessfullTargetResults(Entity target);
	}
}
