/*
 * Declares a news window panel that exposes its UI elements directly and has no SetData method.
 * The elements are an image button, a news texture, and separate news and loading groups.
 */
namespace RENSAREN.Client.Interfaces.UserInterface.NewsWindowPanel
{
    using System;

    using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
    using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;

    public interface INewsWindowPanel : IUserInterfaceBase, IValidProvider, IDisposable
    {
        ILogicImageButton Button { get; }

        ILogicGameObject NewsGroup { get; }

        ILogicSimpleTexture News { get; }

        ILogicGameObject LoadingGroup { get; }
    }
}
