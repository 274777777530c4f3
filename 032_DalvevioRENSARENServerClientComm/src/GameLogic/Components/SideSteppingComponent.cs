using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using RENSAREN.Core.Compatibility.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    /// <summary>
    /// Entities with this component may step beside an adjacent wall to look past it. Each sample
    /// point is a height above the cell at which the side step evaluator tests the wall for a
    /// blocking head.
    /// </summary>
    public class SideSteppingComponent : IInstantiableComponent
    {
        public class SamplePoint
        {
            public float Height { get; set; }

            [UsedImplicitly]
            public SamplePoint()
            { }

            public SamplePoint(float height)
            {
                Height = height;
            }
        }

        public List<SamplePoint> SamplePoints { get; set; } = new List<SamplePoint>();

        /// <summary>
        /// The sample points are copied, so instances never share them with the template.
        /// </summary>
        public object Instantiate()
        {
            return new SideSteppingComponent
            {
                SamplePoints = SamplePoints.Select(p => new SamplePoint(p.Height)).ToList()
            };
        }
    }
}
