/*
 * Loads the mesh for a visual item and returns it as an attachable.
 */
using RENSAREN.Core.Compability.Interfaces.DataDriven;
using RENSAREN.UnityCommons.Interfaces.CharacterCreation.Data;

namespace RENSAREN.UnityCommons.Interfaces.CharacterCreation
{
	public interface IMeshLoader
	{
		IAttachable LoadMesh(IVisualItem item);
	}
}
