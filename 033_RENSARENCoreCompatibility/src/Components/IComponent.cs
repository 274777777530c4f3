namespace RENSAREN.Core.Compatibility.Components
{
	/// <summary>
	/// Marks a class as a component that an entity can carry. It asks for no members: a component
	/// is plain data, found on its entity by its type (each of its interfaces and base classes
	/// included), and the systems that own the entities attach, look up, deactivate and remove it.
	/// </summary>
	public interface IComponent
	{
	}
}
