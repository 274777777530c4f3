using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.SpawnContentButtonPanel
{
    /// <summary>
    /// The Spawn Content Button Panel; its callers use only the members of IUserInterfaceBase.
    /// </summary>
    public interface ISpawnContentButtonPanel : IUserInterfaceBase
    {
    }
}
