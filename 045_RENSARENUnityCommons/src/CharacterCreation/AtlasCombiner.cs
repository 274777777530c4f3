/*
 * Combines the textures of several atlas elements into one shared atlas per texture type. For each
 * of the 16 type indices that has at least one texture, all elements' textures of that type are
 * packed into a square texture of the specified size. Each element's slot for that type is then
 * replaced with a wrapper around that shared atlas. For the diffuse type only, the meshes under
 * each element's game object get new meshes whose UVs point into that element's packed rectangle.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Functional;
using RENSAREN.UnityCommons.Interfaces.CharacterCreation;
using RENSAREN.UnityCommons.Interfaces.CharacterCreation.Data;
using RENSAREN.UnityCommons.Interfaces.Utilities;
using RENSAREN.UnityCommons.Interfaces.Wrapper;
using RENSAREN.UnityCommons.Wrapper;
using ITexture = RENSAREN.UnityCommons.Interfaces.Wrapper.ITexture;
using UnityEngine;

namespace RENSAREN.UnityCommons.CharacterCreation
{
    public class AtlasCombiner : IAtlasCombiner
    {
        /// <summary>
        /// Type indices 0 to 15 are cast straight to TextureType, so this count must match how many
        /// values that enum has.
        /// </summary>
        private const int TextureTypeCount = 16;

        public void BuildAtlas (
            IEnumerable<AtlasElement> elements,
            TextureCombiningSpecification specification)
        {
            // Materialized once because the list is walked several times per type and indexed in
            // step with the packing result.
            var elementsList = elements.ToList ();

            for (int typeIndex = 0; typeIndex < TextureTypeCount; typeIndex++)
            {
                ProcessTexture (specification, elementsList, (TextureType) typeIndex);
            }
        }

        private static void ProcessTexture (TextureCombiningSpecification specification,
                                            List<AtlasElement> elementsList,
                                            TextureType type)
        {
            // Types that no element supplies are skipped, leaving those slots untouched and
            // creating no atlas.
            if (elementsList.All (e => e.Texture [type] == null))
            {
                return;
            }

            var atlas = new Texture2D (specification.Size, specification.Size, TextureFormat.RGB24, false, false);

            // Unity's PackTextures returns one rectangle per input texture, in input order and in
            // normalized 0–1 coordinates. The padding is zero, the size is capped at
            // specification.Size, and the atlas is made no longer readable afterwards.
            var transforms = atlas.PackTextures (
                                                 elementsList.Select (e => Texture2DOrDefault (e.Texture [type])).ToArray (),
                                                 0,
                                                 specification.Size,
                                                 true);

            // Every element's slot is overwritten, including elements that had no texture of this
            // type.
            elementsList.Apply (e => e.Texture [type] = new TextureWrapper (atlas, type, false));

            if (type == TextureType.Diffuse)
            {
                // UVs are rewritten once, from the diffuse packing rectangles; other types only
                // swap their textures.
                TransformUVs (transforms, elementsList);
            }
        }

        private static UnityEngine.Texture2D Texture2DOrDefault (ITexture texture)
        {
            return texture != null ? texture.AsTexture2D () : null;
        }

        private static void TransformUVs (
            Rect[] transforms,
            List<AtlasElement> elementsList)
        {
            // The mesh index doubles as the index into transforms, relying on PackTextures keeping
            // the input order of elementsList.
            for (int meshIndex = 0; meshIndex < elementsList.Count; meshIndex++)
            {
                var gameObject = elementsList [meshIndex].Mesh.GameObject;

                var meshFilters = gameObject.GetComponentsInChildren<MeshFilter> ();
                meshFilters.Apply (m => m.mesh = TransformMesh (transforms [meshIndex], m.mesh));

                var skinnedMeshRenderer = gameObject.GetComponentsInChildren<SkinnedMeshRenderer> ();
                // Skinned renderers use sharedMesh, so the new mesh is assigned directly to that
                // renderer.
                skinnedMeshRenderer.Apply (m => m.sharedMesh = TransformMesh (transforms [meshIndex], m.sharedMesh));
            }
        }

        /// <summary>
        /// Builds a new mesh with the same geometry and skinning data, remapping each UV into the
        /// packed rectangle. Example: with rect x=0.5, y=0, w=0.5, h=0.5, UV (1, 1) becomes (1.0,
        /// 0.5) and (0, 0) becomes (0.5, 0).
        /// </summary>
        private static Mesh TransformMesh (Rect transform, Mesh mesh)
        {
            var cloneMesh = new Mesh
            {
                vertices = mesh.vertices,
                bindposes = mesh.bindposes,
                boneWeights = mesh.boneWeights,
                bounds = mesh.bounds,
                colors = mesh.colors,
                normals = mesh.normals,
                subMeshCount = mesh.subMeshCount,
                tangents = mesh.tangents,
                triangles = mesh.triangles,
                uv = mesh.uv.Select (uv => new Vector2 (
                                                        transform.x + uv.x * transform.width,
                                                        transform.y + uv.y * transform.height)
                    ).ToArray ()
            };

            // The submesh count has to be set before SetTriangles, because Unity rejects a submesh
            // index at or above subMeshCount. Copying per index keeps each submesh's own triangle
            // list instead of the single merged list set above.
            cloneMesh.subMeshCount = mesh.subMeshCount;
            for (int subMeshIndex = 0; subMeshIndex < mesh.subMeshCount; subMeshIndex++)
            {
                cloneMesh.SetTriangles (mesh.GetTriangles (subMeshIndex), subMeshIndex);
            }

            return cloneMesh;
        }
    }
}
