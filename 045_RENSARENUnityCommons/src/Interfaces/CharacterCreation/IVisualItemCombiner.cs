/*
 * Builds attachable objects from visual items or from combination-element trees, and merges their
 * meshes.
 */
using RENSAREN.Core.Compability.Interfaces.DataDriven;
using RENSAREN.UnityCommons.Interfaces.CharacterCreation.Data;

namespace RENSAREN.UnityCommons.Interfaces.CharacterCreation
{
    public interface IVisualItemCombiner
    {
        IAttachable CombineMeshes(IAttachable itemRepresentation);
        /// <summary>
        /// The root parameter defaults to null, so callers may load an item without naming an
        /// existing attachable.
        /// </summary>
        IAttachable LoadItem(IVisualItem item, TextureCombiningSpecification spec, IAttachable root = null);
        IAttachable LoadItem(IVisualItemCombinationElement itemRepresentation, TextureCombiningSpecification spec);
    }
}
