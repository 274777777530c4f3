using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.ChampionNameScene
{
    /// <summary>
    /// The Champion Name Scene; its callers use only the members of IDynamicWindowScene.
    /// </summary>
    public interface IChampionNameScene : IDynamicWindowScene
    {
    }
}
