/*
 * Places an entity on the grid by a template of cell offsets, swapping each offset's axes when the
 * view is more horizontal than vertical, and lists seven spawn cells through its grid position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENSAREN.Core.Compability.Interfaces.Math;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld
{
    public class TemplatePositionComponent : APositionComponent
    {
        private readonly List<IntVector2D> mTemplate;

        public TemplatePositionComponent(IntVector2D gridPosition, IntVector2D viewDirection, IEnumerable<IntVector2D> template)
            : base(gridPosition, viewDirection)
        {
            mTemplate = template.ToList();
        }

        public override IEnumerable<IntVector2D> BlockedGridPositions
        {
            get
            {
                // Example: offsets (0,1),(0,2) with view (1,0) become (1,0),(2,0), and at grid
                // position (5,5) yield (6,5),(7,5); a tie such as view (1,1) keeps the offsets as
                // given.
                IEnumerable<IntVector2D> template = LooksAlongHorizontalAxis 
                    ? mTemplate.Select(p => new IntVector2D(p.Y, p.X))
                    : mTemplate;

                return template.Select(p => p + GridPosition);
            }
        }

        public override IEnumerable<IntVector2D> SpawnGridPositions
        {
            get
            {
                IntVector2D direction = LooksAlongHorizontalAxis ? new IntVector2D(0, 1) : new IntVector2D(1, 0);

                // Range(-3, 7) yields -3 through 3 along the axis across the view, so grid (5,5)
                // with view (1,0) spawns at (5,2) to (5,8).
                return Enumerable.Range(-3, 7).Select(cell => direction*cell + GridPosition);
            }
        }

        private bool LooksAlongHorizontalAxis
        {
            get { return Math.Abs(ViewDirection.X) > Math.Abs(ViewDirection.Y); }
        }
    }
}
