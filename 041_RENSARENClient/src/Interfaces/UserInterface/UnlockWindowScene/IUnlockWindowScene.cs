using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.UnlockWindowScene
{
    /// <summary>
    /// The Unlock Window Scene; its callers use only the members of IDynamicWindowScene.
    /// </summary>
    public interface IUnlockWindowScene : IDynamicWindowScene
    {
    }
}
