/*
 * Combines meshes starting from a root attachable and returns the resulting attachable.
 */
using RENSAREN.UnityCommons.Interfaces.CharacterCreation.Data;

namespace RENSAREN.UnityCommons.Interfaces.CharacterCreation
{
	public interface IMeshCombiner
	{
		IAttachable CombineMeshes(IAttachable root);
	}
}
