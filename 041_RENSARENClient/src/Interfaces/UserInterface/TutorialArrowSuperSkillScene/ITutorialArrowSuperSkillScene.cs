using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.TutorialArrowSuperSkillScene
{
    /// <summary>
    /// The Tutorial Arrow Super Skill Scene; its callers use only the members of IUserInterfaceScene.
    /// </summary>
    public interface ITutorialArrowSuperSkillScene : IUserInterfaceScene
    {
    }
}
