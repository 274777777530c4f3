/*
 * Loads the textures for one character texture item. For each UV region that the item's type
 * refers to, GetGroups builds a combination element that carries the layer order and the region's
 * scale and offset. GetTypedTextureNames then derives the normal and/or diffuse file names for
 * that region. Each file is loaded from the asset bundle, and ResolveTextures stores it in the
 * element under its texture type. A template set on the item wins over the one passed in. Textures
 * that fail to load are skipped, and a missing region or layer is logged as fatal and resolved to
 * null.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Functional;
using RENSAREN.Core.Compability.Interfaces.DataDriven;
using RENSAREN.Core.Compability.Interfaces.Logging;
using RENSAREN.Core.Compability.Interfaces.TextureCombinationConfig;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.UnityCommons.Interfaces.CharacterCreation;
using RENSAREN.UnityCommons.Interfaces.CharacterCreation.Data;
using RENSAREN.UnityCommons.Interfaces.Utilities;
using RENSAREN.UnityCommons.Interfaces.Wrapper;
using RENSAREN.UnityCommons.Wrapper;
using IAssetBundle = RENSAREN.UnityCommons.Interfaces.Wrapper.IAssetBundle;
using LayerReference = RENSAREN.Core.Compatibility.TextureCombinationConfig.LayerReference;
using RegionReference = RENSAREN.Core.Compatibility.TextureCombinationConfig.RegionReference;

namespace RENSAREN.UnityCommons.CharacterCreation
{
    public class TextureItemLoader : ITextureItemLoader
    {
        /// <summary>
        /// Every texture load in LoadTexture goes through this bundle; the loader keeps no other
        /// state.
        /// </summary>
        private readonly IAssetBundle mBundle;

        public TextureItemLoader(IAssetBundle bundle)
        {
            mBundle = bundle;
        }

        /// <summary>
        /// Takes a combination element representing a texture item, loads the required textures and returns the extended combination element containing references to the loaded textures.
        /// </summary>
        public IEnumerable<TextureCombinationElement> LoadTexture(TextureItem textureItem, IUVTemplate template, BlendType type)
        {
            // ToList runs the lazy GetGroups query once, so each combination element is created a
            // single time before the loop uses it.
            var groupInfos = GetGroups(textureItem, textureItem.Template ?? template).ToList();

            var result = new List<TextureCombinationElement>();
            foreach (var groupInfo in groupInfos)
            {
                // The group's region name becomes the group part of the file name and the item
                // name becomes the base part.
                var expectedTextureNames = GetTypedTextureNames(groupInfo.GroupName, groupInfo.FileName, type).ToList();

                // The element is added to the result before its textures are loaded, so it is
                // returned even when no texture file is found.
                result.Add(groupInfo.CombinationElement);

                // Copying to a local gives the lambda its own variable rather than the loop
                // variable, which older C# versions share across iterations.
                var currentGroup = groupInfo;
                expectedTextureNames.Apply(textureInfo =>
                    {
                        // A missing file can yield null here; ResolveTextures checks for that
                        // before storing anything.
                        var texture = (UnityEngine.Texture2D) mBundle.Load(textureInfo.FileName, typeof (UnityEngine.Texture2D));
                        ResolveTextures(textureInfo, texture, currentGroup.CombinationElement);
                    });
            }

            return result;
        }

        /// <summary>
        /// Stores the wrapped texture in the element's slot for its type, so normal and diffuse
        /// maps sit side by side and a second texture of the same type overwrites the first.
        /// </summary>
        private static void ResolveTextures(TextureInfo textureInfo, UnityEngine.Texture texture, TextureCombinationElement combinationElement)
        {
            // Unity's bool conversion of an Object is false for both null and destroyed objects,
            // so either case skips the assignment.
            if (!texture)
            {
                // texture could not be loaded, so just skip it.
                return;
            }

            combinationElement[textureInfo.Type] = new TextureWrapper(texture, textureInfo.Type, false);
        }

        /// <summary>
        /// Gets a list of uv regions etc that tell about the input files.
        /// </summary>
        public IEnumerable<GroupInfo> GetGroups(TextureItem textureItem, IUVTemplate template)
        {
            // The query is lazy and yields one GroupInfo per region reference, in the type's
            // enumeration order. Every element gets the same layer order from the type's layer
            // reference. For example, item "Shirt" with region "Torso" yields GroupInfo(element,
            // "Shirt", "Torso").
            return textureItem
                .Type
                .RegionEnumerator
                .Select(r => ResolveRegionReference(textureItem, r, template)) // Resolve referenced UV regions
                .Select(uvRegion => new
                    {
                        uvRegion,
                        combinationElement = new TextureCombinationElement
                            {
                                Layer = ResolveLayerReference(textureItem, textureItem.Type.Layer, template).Order,
                                Scale = new UnityEngine.Vector2(uvRegion.Scale.X, uvRegion.Scale.Y),
                                Offset = new UnityEngine.Vector2(uvRegion.Offset.X, uvRegion.Offset.Y)
                            }
                    })
                .Select(a => new GroupInfo(a.combinationElement, textureItem.Name, a.uvRegion.Name));
        }

        /// <summary>
        /// Looks up the region by its id in the template's indexer; when the slot is null it logs a
        /// fatal message and returns null to the caller.
        /// </summary>
        private static IUVRegion ResolveRegionReference(TextureItem item, RegionReference reference, IUVTemplate template)
        {
            if (template[reference.RegionId] == null)
            {
                Logger.Fatal(LogMessage.Create("Template {0} does not contain the specified region with index {1} for item {2}", template.Name, reference.RegionId, item.Name));
                return null;
            }

            return template[reference.RegionId];
        }

        /// <summary>
        /// Same lookup as for regions, but through the template's CombineLayers indexer keyed by
        /// the reference's layer id.
        /// </summary>
        private static ICombineLayer ResolveLayerReference(TextureItem item, LayerReference reference, IUVTemplate template)
        {
            if (template.CombineLayers[reference.LayerId] == null)
            {
                Logger.Fatal(LogMessage.Create("Template {0} does not contain the specified region with index {1} for item {2}", template.Name, reference.LayerId, item.Name));
                return null;
            }

            return template.CombineLayers[reference.LayerId];
        }

        /// <summary>
        /// BlendType is tested as flags, and the normal entry is always yielded before the diffuse
        /// one. A type with neither flag yields nothing, so the group's element stays without
        /// textures.
        /// </summary>
        public IEnumerable<TextureInfo> GetTypedTextureNames(string group, string baseName, BlendType type)
        {
            // Example: Normal | Diffuse passes both tests and yields two entries, while Diffuse
            // alone yields only the diffuse one.
            if ((type & BlendType.Normal) > 0)
            {
                yield return new TextureInfo(TextureType.Normal, group, CombineFilename(group, baseName, "normal"));
            }
            if ((type & BlendType.Diffuse) > 0)
            {
                yield return new TextureInfo(TextureType.Diffuse, group, CombineFilename(group, baseName, "diffuse"));
            }
        }

        private static string CombineFilename(string group, string baseName, string typeSuffix)
        {
            // Example: baseName "Shirt", group "Torso" and suffix "normal" give
            // "Shirt_Torso_normal".
            return string.Format("{0}_{1}_{2}", baseName, group, typeSuffix);
        }

        /// <summary>
        /// Immutable pairing of a region's combination element with the item name (FileName) and
        /// region name (GroupName) that later build its texture file names.
        /// </summary>
        public struct GroupInfo
        {
            private readonly TextureCombinationElement mCombinationElement;
            private readonly string mFileName;
            private readonly string mGroupName;

            public GroupInfo(TextureCombinationElement combinationElement, string fileName, string groupName)
            {
                mCombinationElement = combinationElement;
                mFileName = fileName;
                mGroupName = groupName;
            }

            public TextureCombinationElement CombinationElement
            {
                get
                {
                    return mCombinationElement;
                }
            }

            public string FileName
            {
                get
                {
                    return mFileName;
                }
            }

            public string GroupName
            {
                get
                {
                    return mGroupName;
                }
            }
        }

        /// <summary>
        /// Immutable description of one texture to load: its type selects the element slot, and its
        /// file name is the bundle asset name.
        /// </summary>
        public struct TextureInfo
        {
            private readonly TextureType mType;
            private readonly string mGroup;
            private readonly string mFileName;

            public TextureInfo(TextureType type, string group, string fileName)
            {
                mType = type;
                mGroup = group;
                mFileName = fileName;
            }

            public TextureType Type
            {
                get
                {
                    return mType;
                }
            }

            public string Group
            {
                get
                {
                    return mGroup;
                }
            }

            public string FileName
            {
                get
                {
                    return mFileName;
                }
            }
        }
    }
}
