/*
 * Enumerable items looked up by ulong id, marked with a JsonFx serialization attribute.
 */
using System.Collections.Generic;
using JsonFx.Json;

namespace Dalvevio.GameLogic.Framework
{
	[JsonIgnoreIEnumerable]
	public interface IContainerOfIdentifiables<T> : IEnumerable<T>
		where T : IIdentifiable
	{
		T this[ulong id] { get; }
		T GetById(ulong id);
		bool DoesContain(ulong id);
	}
}
