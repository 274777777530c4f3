using Dalvevio.Core.Compatibility;

namespace Dalvevio.GameLogic.Framework
{
	/// <summary>
	/// A composite that also carries an id, as IdentifiableComposite does.
	/// </summary>
	public interface IIdentifiableComposite : IComposite, IIdentifiable
	{
	}
}
