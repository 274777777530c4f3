using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.TutorialArrowUltiSkillPanel
{
    /// <summary>
    /// The Tutorial Arrow Ulti Skill Panel; its callers use only the members of IUserInterfaceBase.
    /// </summary>
    public interface ITutorialArrowUltiSkillPanel : IUserInterfaceBase
    {
    }
}
