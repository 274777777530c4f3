using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.EulaScene
{
    /// <summary>
    /// The Eula Scene; its callers use only the members of IDynamicWindowScene.
    /// </summary>
    public interface IEulaScene : IDynamicWindowScene
    {
    }
}
