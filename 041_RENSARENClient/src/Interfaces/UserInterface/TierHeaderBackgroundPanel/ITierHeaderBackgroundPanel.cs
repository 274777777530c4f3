/*
 * Exposes the parts of a tier header background for callers to style directly: the inner and outer
 * gradient sprites, the top and bottom line sprites, and an icon texture.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;

namespace RENSAREN.Client.Interfaces.UserInterface.TierHeaderBackgroundPanel
{
    public interface ITierHeaderBackgroundPanel : IUserInterfaceBase, IValidProvider
    {
        ILogicSprite GradientInner { get; }

        ILogicSprite GradientOuter { get; }

        ILogicSprite LineTop { get; }

        ILogicSprite LineBottom { get; }
        ILogicSimpleTexture Icon { get; }
    }
}
