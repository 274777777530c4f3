/*
 * Collects a list of animator changes and, when the shared calculation runs for an entity, hands
 * that entity and the list to a ChangeAnimatorParametersCalculationResult. Implementing
 * IEnumerable together with Add lets the calculation be filled with collection-initializer syntax.
 * Enumeration simply walks the Changes list.
 */
using System.Collections;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.Animations;
using FullSerializer;
using RENSAREN.Core.Compatibility.Coverage;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    [fsIgnoreIEnumberable]
    public class ChangeAnimatorParametersCalculation : ASharedEntityCalculation, IEnumerable<IAnimatorChange>
    {
        /// <summary>
        /// Starts empty, so Add works without setup; a setter can replace it, for example during
        /// deserialization.
        /// </summary>
        public List<IAnimatorChange> Changes { get; set; } = new List<IAnimatorChange>();

        [UsedImplicitly]
        public ChangeAnimatorParametersCalculation() {}

        [IgnoreForCoverage]
        public IEnumerator<IAnimatorChange> GetEnumerator()
        {
            return Changes.GetEnumerator();
        }

        [IgnoreForCoverage]
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Passes the same Changes property used by Add and enumeration into the result for the
        /// given entity.
        /// </summary>
        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, Entity entity)
        {
            return new ChangeAnimatorParametersCalculationResult(entity, Changes);
        }

        public void Add(IAnimatorChange change)
        {
            Changes.Add(change);
        }
    }
}
