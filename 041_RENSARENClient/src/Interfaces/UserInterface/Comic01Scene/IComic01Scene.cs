using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.Comic01Scene
{
    /// <summary>
    /// The Comic01 Scene; its callers use only the members of IDynamicWindowScene.
    /// </summary>
    public interface IComic01Scene : IDynamicWindowScene
    {
    }
}
