/*
 * Kinds of forced movement, visible only inside this assembly, with Unspecified as zero.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;

namespace RENSAREN.Content.Effects
{
	internal enum ForcedMovementType
	{
		[UsedImplicitly] Unspecified = 0,
		[UsedImplicitly] Pull,
		[UsedImplicitly] SelfPull,
		[UsedImplicitly] Push
	}
}
