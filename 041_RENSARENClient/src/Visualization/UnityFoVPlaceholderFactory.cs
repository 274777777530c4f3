/*
 * Builds one placeholder per grid position. All placeholders share the factory's renderer, so
 * every cell reports its visibility to the same field-of-view renderer.
 */
using RENSAREN.Core.Compatibility.Coverage;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.UnityCommons.Visualization.GameCamera;

namespace RENSAREN.Client.Visualization
{
    [IgnoreForCoverage]
    public class UnityFoVPlaceholderFactory : IFoVPlaceholderFactory
    {
        private readonly IFieldOfViewRenderer mFieldOfViewRenderer;

        public UnityFoVPlaceholderFactory(IFieldOfViewRenderer fieldOfViewRenderer)
        {
            mFieldOfViewRenderer = fieldOfViewRenderer;
        }

        public IFoVPlaceholder Create(IntVector2D position)
        {
            return new UnityFoVPlaceholder(mFieldOfViewRenderer, position);
        }
    }
}
