/*
 * Skill visual entity for meta-gameplay agents. It exposes its meta-agent controller, can refresh
 * its visuals, and is initialized with skills and scene-type view models.
 */
using RENSAREN.Client.ViewModels;
using RENSAREN.UnityCommons.Animation.MetaGameplay;
using RENSAREN.UnityCommons.Input;

namespace RENSAREN.Client.Visualization
{
	public interface IVisualMetaAgentEntity : ISkillVisualEntity
	{
		IUnityMetaAgentController MetaAgentController { get; }

		void UpdateVisuals();
        void Initialize( ISkillsViewModel skillsViewModel, ICharacterSceneTypeViewModel sceneTypeViewModel );
	}
}
