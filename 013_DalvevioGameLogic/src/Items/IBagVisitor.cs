/*
 * Visitor contract with Visit overloads for composite, null and single-slot bags.
 */
namespace Dalvevio.GameLogic.Items
{
	public interface IBagVisitor
	{
		void Visit(CompositeBag bag);
		void Visit(NullBag bag);
		void Visit(SingleSlotBag bag);
	}
}
