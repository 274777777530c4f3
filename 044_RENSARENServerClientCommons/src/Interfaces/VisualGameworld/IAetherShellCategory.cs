/*
 * Declares read-only shell category data: id, name, color and internal name.
 */
namespace RENSAREN.ServerClientCommons.Interfaces.VisualGameworld
{
	public interface IAetherShellCategory
	{
		#region properties
		ulong Id { get; }

		string Name { get; }

		Color Color { get; }

		string InternalName { get; }
		#endregion
	}
}
