/*
 * Creates a character's game object from skin data. It loads and instantiates the skin's prefab,
 * then swaps materials and textures on every renderer beneath it, inactive ones included. Material
 * names are matched against the skin's keys by substring, so one key can apply to several
 * materials. A replacement that fails to load leaves the original in place. Texture swaps run
 * after material swaps, so they match against the names of the materials already substituted; the
 * SkinDataExtensions helpers do the matching for both steps.
 */
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Unity.ResourceLoading;

using RENSAREN.Client.Interfaces.Visualization.Agents;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

using UnityEngine;

namespace RENSAREN.Client.Visualization.Agents
{
    using System.Collections.Generic;
    using System.Linq;
    public class AgentPrefabInstantiator : IAgentPrefabInstantiator
    {
        public AgentPrefabInstantiator(IResourceLoader resourceLoader)
        {
            mResourceLoader = resourceLoader;
        }

        public GameObject InstantiateAgent(ISkinData agentSkinData)
        {
            var gameObject = CreateGameObject(agentSkinData);
            // Order matters: texture replacements are looked up by the names of the renderer's
            // materials as they stand after this step.
            ApplyMaterialSubstitution(gameObject, agentSkinData);
            ApplyTextureSubstitution(gameObject, agentSkinData);
            return gameObject;
        }

        private GameObject CreateGameObject(ISkinData agentSkinData)
        {
            return GameObject.Instantiate(mResourceLoader.Load<GameObject>(agentSkinData.PrefabPath));
        }

        private void ApplyMaterialSubstitution(GameObject entityPrefab, ISkinData agentSkin)
        {
            if (agentSkin.ReplacementMaterials == null)
                return;

            // Passing true includes renderers on inactive children.
            foreach (var renderer in entityPrefab.GetComponentsInChildren<Renderer>(true))
            {
                // Unity's renderer.materials returns a new array, so changes to its elements reach
                // the renderer only when the array is assigned back below.
                var materials = renderer.materials;
                var materialCount = materials.Length;

                var materialChanged = false;

                for (var i = 0; i < materialCount; ++i)
                {
                    string replacementMaterial;
                    if(agentSkin.TryGetReplacementMaterial(materials[i].name, out replacementMaterial))
                    {
                        var loadedMaterial = mResourceLoader.Load<Material>(replacementMaterial);
                        if (loadedMaterial != null)
                        {
                            // Uses a copy of the loaded material, so later changes on this agent's
                            // material leave the loaded asset unchanged.
                            materials[i] = new Material(loadedMaterial);
                            materialChanged = true;
                        }
                    }
                }

                // Writes back only when some slot changed.
                if (materialChanged)
                {
                    renderer.materials = materials;
                }
            }
        }

        private void ApplyTextureSubstitution(GameObject entityPrefab, ISkinData agentSkin)
        {
            if (agentSkin.ReplacementTextures == null)
                return;

            foreach (var renderer in entityPrefab.GetComponentsInChildren<Renderer>(true))
            {
                // renderer.materials gives this renderer its own material instances, so SetTexture
                // on them affects only this agent.
                var materials = renderer.materials;
                foreach (var material in materials)
                {
                    var materialReplacements = agentSkin.GetReplacementTextures(material.name);
                    // Every matching replacement is applied in list order, so two entries for the
                    // same slot leave the later texture.
                    foreach (var replacement in materialReplacements)
                    {
                        var texture = mResourceLoader.Load<Texture2D>(replacement.ReplacementTexture);
                        if (texture != null)
                        {
                            material.SetTexture(replacement.TextureSlot, texture);
                        }
                    }
                }
            }
        }

        private readonly IResourceLoader mResourceLoader;
    }

    public static class SkinDataExtensions
    {
        public static bool TryGetReplacementMaterial(this ISkinData self, string material, out string replacementPath)
        {
            // Substring match: a material named "Body (Instance)" matches key "Body", and the
            // first matching entry wins. With no match, the default entry's Value is null, so the
            // method reports false.
            replacementPath = self.ReplacementMaterials.FirstOrDefaultAotCompatible(f => material.Contains(f.Key)).Value;
            return replacementPath != null;
        }

        public static IEnumerable<SkinTextureReplacement> GetReplacementTextures(this ISkinData self, string material)
        {
            // Lazily filtered, and every entry whose Material appears in the name matches.
            // Contains is case-sensitive, so "Arm" matches "LeftArm" but not "Forearm".
            return self.ReplacementTextures.Where(replacement => material.Contains(replacement.Material));
        }
    }
}
