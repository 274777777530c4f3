using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.TutorialArrowUltiSkillScene
{
    /// <summary>
    /// The Tutorial Arrow Ulti Skill Scene; its callers use only the members of IDynamicWindowScene.
    /// </summary>
    public interface ITutorialArrowUltiSkillScene : IDynamicWindowScene
    {
    }
}
