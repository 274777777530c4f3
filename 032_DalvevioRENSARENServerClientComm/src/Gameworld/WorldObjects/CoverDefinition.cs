/*
 * A cover definition with a settable int id, which the explicit IIdentifiable.Id exposes as a
 * ulong cast.
 */
using Dalvevio.GameLogic.Framework;
using RENSAREN.Core.Compatibility.Coverage;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.WorldObjects
{
	[IgnoreForCoverage]
    public class CoverDefinition : IIdentifiable
    {
        public int Id { get; set; }
        ulong IIdentifiable.Id { get { return (ulong)Id; } }
	}
}
