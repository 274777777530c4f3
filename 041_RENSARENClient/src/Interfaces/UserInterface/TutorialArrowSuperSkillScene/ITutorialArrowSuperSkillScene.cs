using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.TutorialArrowSuperSkillScene
{
    /// <summary>
    /// The Tutorial Arrow Super Skill Scene; its callers use only the members of IDynamicWindowScene.
    /// </summary>
    public interface ITutorialArrowSuperSkillScene : IDynamicWindowScene
    {
    }
}
