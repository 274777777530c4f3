/*
 * Contract for anything that carries a ulong id.
 */
namespace Dalvevio.GameLogic.Framework
{
	public interface IIdentifiable
	{
		ulong Id { get; }
	}
}
