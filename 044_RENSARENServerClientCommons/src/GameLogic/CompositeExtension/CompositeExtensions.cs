/*
 * Looks up identifiable components on a composite by id, and substitutes a fresh instance when
 * none matches.
 */
using Dalvevio.Core.Compatibility;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.GameLogic.Framework;

namespace RENSAREN.ServerClientCommons.GameLogic.CompositeExtension
{
	public static class CompositeExtensions
	{
		/// <summary>
		/// Never returns null: a miss yields new T(), so callers cannot tell a miss from a default
		/// object.
		/// </summary>
		public static T LookupIdentifiable<T>(this IComposite self, ulong id) where T : class, IIdentifiable, new()
		{
			return self.GetComponents<T>()
				.FirstOrDefaultAotCompatible(
					a => a.Id == id)
				?? new T();
		}
	}
}
