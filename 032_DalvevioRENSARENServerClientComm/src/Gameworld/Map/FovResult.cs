/*
 * Holds a field-of-view result as a main set of visible cells plus one set per side-step view. It
 * can be enumerated as the combined set after Compute has run.
 */
using System.Collections;
using System.Collections.Generic;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map
{
    public class FovResult : IEnumerable<IntVector2D>
    {
        public readonly HashSet<IntVector2D> NormalFov = new HashSet<IntVector2D>(AoTIntVector2DComparer.Instance);
        public readonly List<HashSet<IntVector2D>> SideStepFov = new List<HashSet<IntVector2D>>();
        public IEnumerable<SideStepResult> SideStepResults;

        /// <summary>
        ///     Do not modify this! It gets calculated every time after calling Compute()
        /// </summary>
        public HashSet<IntVector2D> TotalResult { get; } = new HashSet<IntVector2D>(AoTIntVector2DComparer.Instance);

        public FovResult()
        {
        }

        public FovResult(IntVector2D[] positions)
        {
            // This overload builds NormalFov with the default equality comparer, while the other
            // constructor and the field initialiser use AoTIntVector2DComparer.
            NormalFov = new HashSet<IntVector2D>(positions);
            Compute();
        }

        public FovResult(IEnumerable<IntVector2D> positions)
        {
            NormalFov = new HashSet<IntVector2D>(positions, AoTIntVector2DComparer.Instance);
            Compute();
        }

        /// <summary>
        /// Enumerates TotalResult, so cells added to NormalFov or the side-step sets only appear
        /// after Compute.
        /// </summary>
        public IEnumerator<IntVector2D> GetEnumerator()
        {
            return TotalResult.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Creates an empty side-step set, registers it with this result and returns it for the
        /// caller to fill.
        /// </summary>
        public HashSet<IntVector2D> NewSideStepFov()
        {
            var result = new HashSet<IntVector2D>(AoTIntVector2DComparer.Instance);
            SideStepFov.Add(result);
            return result;
        }

        /// <summary>
        /// Each side-step set is reduced to the cells that NormalFov lacks. For example, with
        /// NormalFov {A,B} and a side-step set {B,C}, the side-step set becomes {C} and the total
        /// becomes {A,B,C}. TotalResult is only added to and never cleared.
        /// </summary>
        public void Compute()
        {
            TotalResult.UnionWith(NormalFov);

            foreach (var sideStepResult in SideStepFov)
            {
                sideStepResult.ExceptWith(NormalFov);

                TotalResult.UnionWith(sideStepResult);
            }
        }
    }
}
