/*
 * Applies mission tutorial actions to the running scene. An animation integer goes to the first
 * registered visual entity whose game logic id matches the template id, and is set through that
 * entity's mecanim manager. An intro integer goes to the animator of the first AIntroCameraPlayer
 * found in the scene. If either lookup finds nothing, an error is logged and the call does nothing
 * else.
 */
namespace RENSAREN.Client.Tutorial {
	using Dalvevio.Core.Compatibility.AoT;

	using RENSAREN.Client.Interfaces.Tutorial;
	using RENSAREN.Client.Interfaces.Visualization.Agents;
	using RENSAREN.Client.Visualization.Effects;
	using RENSAREN.Core.Compability.Logging;
	using RENSAREN.ServerClientCommons.Interfaces.Gameworld;

	using UnityEngine;

	public class MissionTutorialActionReceiver : IMissionTutorialActionReceiver {
		private readonly IVisualEntityRegistry mVisualAgentRegistry;

		public MissionTutorialActionReceiver(IVisualEntityRegistry visualAgentRegistry) {
			this.mVisualAgentRegistry = visualAgentRegistry;
		}

		public void SetAnimationStateInt(ulong characterTemplateId, string parameter, int value) {
			// Only the first match is used, so other entities with the same template id are left
			// untouched.
			var notPossibleVisual = this.mVisualAgentRegistry.FirstOrDefaultAotCompatible(e => e.GameLogicId == characterTemplateId);
			if (notPossibleVisual == null) {
				Logger.Error("MissionTutorialActionReceiver.SetAnimationStateInt(templateId: {0}, parameter: \"{1}\", value: {2}): Couldn't find visual entity for templateId", GameLogicIDsExtensions.FindStringNameForGameLogicId(characterTemplateId), parameter, value);
				return;
			}

			var animationManager = notPossibleVisual.MecanimManager;
			var mecanimParameter = animationManager[parameter];
			var setter = mecanimParameter.GetMomentarySetter(value);
			// The momentary setter is wrapped in a transition with an empty completion callback
			// and handed to the manager, instead of being set on the animator directly.
			var transition = animationManager.TransitionFactory.CreateAnimationTransition(setter, () => { }, false);

			animationManager.SetNewTransition(transition);
		}

		public void SetIntroStateInt(string parameter, int value) {
			// The camera player is searched for in the scene on every call; no reference is kept.
			var cameraStateMachine = Object.FindObjectOfType<AIntroCameraPlayer>();
			if (cameraStateMachine != null) {
				cameraStateMachine.Animator.SetInteger(parameter, value);
			} else {
				Logger.Error("MissionTutorialActionReceiver.SetIntroStateInt(parameter: \"{0}\", value: {1}): Error finding intro camera", parameter, value);
			}
		}
	}
}
