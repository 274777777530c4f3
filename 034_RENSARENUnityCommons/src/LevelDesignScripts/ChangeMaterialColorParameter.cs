/*
 * On enable, gathers the materials of MeshRenderers in the chosen scope whose names contain
 * MaterialName, then writes every listed colour property onto each of them. Reading
 * renderer.materials gives per-renderer instances, so only those renderers change and shared
 * material assets keep their colours. The list is rebuilt and the colours reapplied on every
 * enable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENSAREN.Core.Compatibility.Coverage;
using UnityEngine;

namespace RENSAREN.UnityCommons.LevelDesignScripts
{
    [IgnoreForCoverage]
    public class ChangeMaterialColorParameter : MonoBehaviour
    {
        public ManipulateParameters[] ManipulateParameter;
        public string MaterialName;
        List<Material> mMaterials;
        public Transform ReferenceTransform;
        public SearchTargets SearchTarget;

        void OnEnable()
        {
            mMaterials = new List<Material>();
            // ReferenceTransform only moves the search root for Self and Children; Scene searches
            // all objects regardless.
            var searchRoot = ReferenceTransform != null ? ReferenceTransform : transform;

            switch (SearchTarget)
            {
                case SearchTargets.Self:
                    FindMaterials(searchRoot.GetComponents<MeshRenderer>());
                    break;
                case SearchTargets.Children:
                    // Passing true includes inactive children.
                    FindMaterials(searchRoot.GetComponentsInChildren<MeshRenderer>(true));
                    break;
                case SearchTargets.Scene:
                    // This Unity call returns only active objects.
                    FindMaterials(FindObjectsOfType<MeshRenderer>());
                    break;
            }

            ApplyChanges();
        }

        void ApplyChanges()
        {
            foreach (var material in mMaterials)
            {
                foreach (var m in ManipulateParameter)
                {
                    // If two entries name the same property, the later one's colour is the one
                    // left on the material.
                    material.SetColor(m.ParameterName, m.TargetColor);
                }
            }
        }

        void FindMaterials(MeshRenderer[] meshRenderer)
        {
            foreach (var renderer in meshRenderer)
            {
                // A substring match, so "Glass" also picks materials named "GlassDark".
                mMaterials.AddRange(renderer.materials.Where(m => m.name.Contains(MaterialName)));
            }

            if (mMaterials.Count > 0)
            {
                Debug.Log($"Found {mMaterials.Count} materials.");
            }
            else
            {
                Debug.Log("No materials found.");
            }
        }

        /// <summary>
        /// Scope of the search: the root object alone, the root and all its descendants, or every
        /// active MeshRenderer in the scene.
        /// </summary>
        public enum SearchTargets
        {
            Self,
            Children,
            Scene
        }

        /// <summary>
        /// One colour property to set: the shader property name and the colour to write into it.
        /// </summary>
        [Serializable]
        public class ManipulateParameters
        {
            public string ParameterName;
            public Color TargetColor;
        }
    }
}
