using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.Comic02Scene
{
    /// <summary>
    /// The Comic02 Scene; its callers use only the members of IDynamicWindowScene.
    /// </summary>
    public interface IComic02Scene : IDynamicWindowScene
    {
    }
}
