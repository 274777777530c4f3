using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.TutorialArrowSuperSkillPanel
{
    /// <summary>
    /// The Tutorial Arrow Super Skill Panel; its callers use only the members of IUserInterfaceBase.
    /// </summary>
    public interface ITutorialArrowSuperSkillPanel : IUserInterfaceBase
    {
    }
}
