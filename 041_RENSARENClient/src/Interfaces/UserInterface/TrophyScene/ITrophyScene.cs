using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.TrophyScene
{
    /// <summary>
    /// The Trophy Scene; its callers use only the members of IDynamicWindowScene.
    /// </summary>
    public interface ITrophyScene : IDynamicWindowScene
    {
    }
}
