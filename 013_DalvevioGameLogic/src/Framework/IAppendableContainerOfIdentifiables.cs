/*
 * Extends the id-keyed container so single items or sequences can be added, either plainly or
 * replacing entries with the same id.
 */
using System.Collections.Generic;

namespace Dalvevio.GameLogic.Framework
{
	public interface IAppendableContainerOfIdentifiables<T> : IContainerOfIdentifiables<T>
		where T : IIdentifiable
	{
		void Add(T rhs);
		void AddMany(IEnumerable<T> rhs);
		void AddOrReplace(T rhs);
		void AddOrReplaceMany(IEnumerable<T> rhs);
	}
}
