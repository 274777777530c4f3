/*
 * Supplies a function that maps a context of type T to an IIdentifiableComposite.
 */
using System;

namespace Dalvevio.GameLogic.Framework
{
	public interface IContextToIdentifiableCompositeAdapter<T>
	{
		Func<T, IIdentifiableComposite> ResolveComposite { get; }
	}
}
