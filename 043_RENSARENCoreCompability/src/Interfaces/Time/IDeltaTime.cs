/*
 * Fixed and scaled frame times as floats, comparable through IEquatable.
 */
using System;

namespace RENSAREN.Core.Compability.Interfaces.Time
{
	public interface IDeltaTime : IEquatable<IDeltaTime>
	{
		float FixedDeltaTime { get; }
		float ScaledDeltaTime { get; }
	}
}
