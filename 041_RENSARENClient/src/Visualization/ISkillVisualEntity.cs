/*
 * Generic visual entity that also exposes a skills view model and a character scene-type view
 * model.
 */
using RENSAREN.Client.ViewModels;
using RENSAREN.Client.Visualization.Agents;

namespace RENSAREN.Client.Visualization
{
	public interface ISkillVisualEntity : IGenericVisualEntity
	{
		ISkillsViewModel SkillsViewModel { get; }
        ICharacterSceneTypeViewModel SceneTypeViewModel { get; }
	}
}
