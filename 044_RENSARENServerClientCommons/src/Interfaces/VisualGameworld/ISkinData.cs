/*
 * Describes one skin: its prefab path, its texture and material replacements, and shop and display
 * data. Only RenderTextureStudioPrefabPath is settable.
 */
using System.Collections.Generic;

namespace RENSAREN.ServerClientCommons.Interfaces.VisualGameworld {
    public interface ISkinData {
        ulong Id { get; }
        string PrefabPath { get; }
        string ShopIdentifier { get; }
        List<SkinTextureReplacement> ReplacementTextures { get; }
        IDictionary<string, string> ReplacementMaterials { get; }
        ulong ThankYouData { get; }
        string DisplayName { get; }
        string Icon { get; }
        string RenderTextureStudioPrefabPath { get; set; }
        string InternalName { get; }
    }
}
