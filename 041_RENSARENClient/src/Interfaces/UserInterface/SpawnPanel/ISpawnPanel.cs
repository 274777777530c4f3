using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.SpawnPanel
{
    /// <summary>
    /// The Spawn Panel; its callers use only the members of IUserInterfaceBase.
    /// </summary>
    public interface ISpawnPanel : IUserInterfaceBase
    {
    }
}
