/*
 * Contract for a source that exposes a sequence of attribute modifiers.
 */
using Dalvevio.GameLogic.Attributes;
using System.Collections.Generic;

namespace Dalvevio.GameLogic.Framework
{
	public interface IModifierProvider
	{
		IEnumerable<Modifier> Modifiers { get; }
	}
}
