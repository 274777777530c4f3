using Dalvevio.Core.Compatibility.AoT;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.AreaOfEffect;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map;
using System;
using System.Collections.Generic;
using JsonFx.Json;

namespace RENSAREN.ServerClientCommons.Gameworld.AreaOfEffect
{
    public class LineShape : IAreaShape, IJsonSerializableObject
    {
        public int Length { get; set; }
        public int Width { get; set; }

        public IDictionary<string, SerializableMember> GetMemberMap()
        {
            return new Dictionary<string, SerializableMember>
            {
                {"Length", new SerializableMember(this, "Length")},
                {"Width", new SerializableMember(this, "Width")}
            };
        }

        public IDictionary<int, ICollection<IntVector2D>> GetAffectedPositionsAround(IntVector2D sourceGridPosition, IntVector2D anchorGridPosition, IRuntimeGrid runtimeGrid)
        {
            // The anchor point is aligned with the source point to form a line.
            var dirHere = anchorGridPosition - sourceGridPosition;

            // The Width has to be an uneven number, because the anchor point is at the center.
            var unevenWidth = Width % 2 == 0 ? Width + 1 : Width;

            // If the distance on the X axis is bigger than on the Y axis, we move along the X axis, otherwise we move along the Y axis.
            var unitMoveX = Math.Abs(dirHere.X) > Math.Abs(dirHere.Y) ? Math.Sign(dirHere.X) : 0;
            // Ties, such as a diagonal, go to the Y axis. If source equals anchor, both signs are
            // 0 and every step stays on the source cell.
            var unitMoveY = Math.Abs(dirHere.X) > Math.Abs(dirHere.Y) ? 0 : Math.Sign(dirHere.Y);
            var unitMoveDir = new IntVector2D(unitMoveX, unitMoveY);

            var positions = new Dictionary<int, ICollection<IntVector2D>>(new AotCompatibleComparer<int>());
            // Steps start at 1, so the source cell itself is never included; a Length of zero or
            // less returns an empty dictionary.
            for (var moveStep = 1; moveStep <= Length; moveStep++)
            {
                var movePos = (unitMoveDir * moveStep) + sourceGridPosition;

                // All cells of one step share this floored distance as their result key.
                var distToCenter = (int)Math.Floor((double)(anchorGridPosition - movePos).Abs());

                for (var offsetWidth = 1; offsetWidth <= unevenWidth; offsetWidth++)
                {
                    // With unevenWidth 3 this gives offsets -1, 0, 1; with Width 0 it gives a
                    // single offset of 0.
                    var offset = (int)Math.Floor(offsetWidth - (unevenWidth / 2d));
                    var affectedPos = unitMoveDir.X != 0
                        ? new IntVector2D(movePos.X, movePos.Y + offset)
                        : new IntVector2D(movePos.X + offset, movePos.Y);

                    // Off-grid cells are dropped, so a distance key exists only if one of its
                    // cells is on the grid.
                    if (!runtimeGrid.IsPositionOnGrid(affectedPos))
                        continue;

                    AddPositionToResult(positions, affectedPos, distToCenter);
                }
            }

            return positions;
        }

        private static void AddPositionToResult(IDictionary<int, ICollection<IntVector2D>> positions, IntVector2D pos, int dist)
        {
            if (positions.ContainsKey(dist))
                positions[dist].Add(pos);
            else
                positions.Add(dist, new List<IntVector2D>() { pos });
        }
    }
}
