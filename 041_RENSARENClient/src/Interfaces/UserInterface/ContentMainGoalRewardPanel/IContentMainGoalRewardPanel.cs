/*
 * Panel contract with no setup call, exposing only a text label and an icon texture as properties.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using System;

namespace RENSAREN.Client.Interfaces.UserInterface.ContentMainGoalRewardPanel
{
    public interface IContentMainGoalRewardPanel : IUserInterfaceBase, IValidProvider, IDisposable
    {
        ILogicLabel Text { get; }
        ILogicSimpleTexture Icon { get; }
    }
}
