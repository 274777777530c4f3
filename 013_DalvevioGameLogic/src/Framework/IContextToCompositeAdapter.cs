/*
 * Supplies a function that maps a context of type T to an IComposite.
 */
using System;
using Dalvevio.Core.Compatibility;

namespace Dalvevio.GameLogic.Framework
{
	public interface IContextToCompositeAdapter<T>
	{
		Func<T, IComposite> ResolveComposite { get; }
	}
}
