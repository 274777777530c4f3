using System.Linq;
using Dalvevio.Core.Compatibility;
using Dalvevio.GameLogic.Framework;
using Dalvevio.GameLogic.Items;

namespace Dalvevio.GameLogic.Conditions
{
    /// <summary>
    /// Tells whether a TakeItemOperation with the same blueprint and quantity may be applied: each
    /// bag of the composite holds at least quantity items of that blueprint, and there is a bag.
    /// Like the operation, only the blueprint's id is kept.
    /// </summary>
    public class HasItemCondition : ICondition<IComposite>
    {
        private readonly ulong mBlueprintId;
        private readonly uint mQuantity;

        public HasItemCondition(ItemBlueprint blueprint, uint quantity)
        {
            mBlueprintId = blueprint.Id;
            mQuantity = quantity;
        }

        public bool IsFulfilledBy(IComposite testee)
        {
            var bags = testee.GetComponents<IBag>().ToList();
            return bags.Count > 0 && bags.All(b => b.Count(i => i.Blueprint.Id == mBlueprintId) >= mQuantity);
        }
    }
}
