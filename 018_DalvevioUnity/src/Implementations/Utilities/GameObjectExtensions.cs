/*
 * Extension methods that walk a GameObject's transform hierarchy to switch subtrees on or off,
 * find a child by name, make rigidbodies kinematic and set layers. Some lookups search the whole
 * subtree depth-first, while FindGameObjectWithComponent checks only the object and its direct
 * children. SetShaderForMeshRenderer, AddBoxColliderToMesh and
 * TransformGameObjectAccordingToItsBoxCollider all use that shallow lookup to locate the mesh or
 * collider object.
 */
using System;
using RENSAREN.Core.Compatibility.Coverage;
using UnityEngine;

using System.Linq;
using Dalvevio.Core.Compatibility.Functional;
using RENSAREN.Core.Compatibility.Logging;

namespace Dalvevio.Unity.Implementations.Utilities
{
    [IgnoreForCoverage]
    public static class GameObjectExtensions
    {
        /// <summary>
        /// Sets the object's own active flag first, then recurses depth-first, so every
        /// descendant's own flag ends up true as well.
        /// </summary>
        public static void ActivateRecursively(this GameObject self)
        {
            self.SetActive(true);
            foreach (Transform child in self.transform)
            {
                child.gameObject.ActivateRecursively();
            }
        }

        public static void DeactivateRecursively(this GameObject self)
        {
            self.SetActive(false);
            foreach (Transform child in self.transform)
            {
                child.gameObject.DeactivateRecursively();
            }
        }

        /// <summary>
        /// Never returns null: an empty name, or a name with no match, yields the object's own
        /// transform.
        /// </summary>
        public static Transform GetNamedTransform(this GameObject self, string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return self.transform;
            }

            return self.transform.GetTransform(name) ?? self.transform;
        }

        /// <summary>
        /// Pre-order depth-first search of descendants only, not the parent itself, so the first
        /// match in child order wins. The comparison ignores case, so "Arm" matches "arm"; the
        /// method returns null if nothing matches.
        /// </summary>
        private static Transform GetTransform(this Transform parent, string name)
        {
            foreach (Transform child in parent)
            {
                if (string.Equals(child.name, name, StringComparison.CurrentCultureIgnoreCase))
                {
                    return child;
                }
                
                Transform grandChild = child.GetTransform(name);

                if (grandChild != null)
                {
                    return grandChild;
                }
            }

            return null;
        }

        /// <summary>
        /// Marks the object's rigidbody, then the rigidbodies that GetComponentsInChildren returns,
        /// as kinematic so physics stops moving them.
        /// </summary>
        public static void DisableRigidBody(this GameObject self)
        {
            Rigidbody rigidBody = self.GetComponent<Rigidbody>();

            if (rigidBody != null)
            {
                rigidBody.isKinematic = true;
            }

            self.GetComponentsInChildren<Rigidbody>().Apply(r => { r.isKinematic = true; });
        }

        /// <summary>
        /// Objects tagged "IgnoreInScript" keep their layer, but their children are still changed.
        /// The search includes inactive objects and the root's own transform.
        /// </summary>
        public static void SetLayerRecursive(this GameObject self, int layer)
		{
			if (self == null)
			{
				return;
			}
				
			if (!self.gameObject.CompareTag("IgnoreInScript"))
			{
				self.layer = layer;
			}
			
			foreach (Transform child in self.GetComponentsInChildren<Transform>(true))
			{
				if (!child.gameObject.CompareTag("IgnoreInScript"))
				{
					child.gameObject.layer = layer;
				}
			}
		}

		/// <summary>
		/// Returns self if it has a T; otherwise the first direct child with one, or null.
		/// Grandchildren are not searched.
		/// </summary>
		public static GameObject FindGameObjectWithComponent<T>(this GameObject self) where T : Component
		{
			return self.GetComponents<T>().Length == 0 ? self.FirstOrDefaultAotCompatible<T>() : self;
		}

        private static GameObject FirstOrDefaultAotCompatible<T>(this GameObject self) where T : Component
        {
            foreach (Transform transform in self.transform)
            {
                if (transform.gameObject.GetComponents<T>().Length != 0)
                    return transform.gameObject;
            }

            return null;
        }

        /// <summary>
        /// Reading materials gives this renderer its own material instances, so the new shader
        /// affects only this renderer. The method does nothing when no MeshRenderer is found.
        /// </summary>
        public static void SetShaderForMeshRenderer(this GameObject self, Shader shader)
		{
			GameObject mesh = self.FindGameObjectWithComponent<MeshRenderer>();

			if (mesh == null)
				return;

			Material[] materials = mesh.gameObject.GetComponent<MeshRenderer>().materials;

			foreach (Material material in materials)
			{
				material.shader = shader;
			}
		}

		/// <summary>
		/// Requires self or a direct child to carry a MeshRenderer; returns the object that
		/// received the collider.
		/// </summary>
		public static GameObject AddBoxColliderToMesh(this GameObject self)
		{
			GameObject mesh = self.FindGameObjectWithComponent<MeshRenderer>();
			mesh.AddComponent<BoxCollider>();

			return mesh;
		}

		/// <summary>
		/// Requires a BoxCollider on self or a direct child, a BoxCollider on anchor, and non-zero
		/// sizes. The mesh object is moved by the negated collider center, then self is scaled
		/// uniformly by the smallest size ratio. For example, mesh size (2,4,1) and anchor size
		/// (1,1,1) give ratios 0.5, 0.25 and 1, so the scale is 0.25 and the box fits the anchor on
		/// every axis.
		/// </summary>
		public static void TransformGameObjectAccordingToItsBoxCollider(this GameObject self, GameObject anchor)
		{
			GameObject meshGameObject = self.FindGameObjectWithComponent<BoxCollider>();
			BoxCollider boxCollider = meshGameObject.GetComponent<BoxCollider>();

			meshGameObject.transform.localPosition = new Vector3(-boxCollider.center.x, -boxCollider.center.y, -boxCollider.center.z);

			BoxCollider anchorBoxCollider = anchor.GetComponent<BoxCollider>();

			float ratioX = anchorBoxCollider.size.x / boxCollider.size.x;
			float ratioY = anchorBoxCollider.size.y / boxCollider.size.y;
			float ratioZ = anchorBoxCollider.size.z / boxCollider.size.z;

			float minRatio = (ratioX < ratioY) ? ratioX : ratioY;
			minRatio = minRatio < ratioZ ? minRatio : ratioZ;

			self.transform.localScale = new Vector3(minRatio, minRatio, minRatio);
		}

		/// <summary>
		/// Searches self and all descendants, inactive ones included, comparing names
		/// case-sensitively. SingleOrDefault throws if more than one component matches. An error is
		/// logged only for a named search that finds nothing.
		/// </summary>
		public static T Search<T>(this GameObject self, string name) where T : Component
        {
            var components = self.GetComponentsInChildren<T>(true);
            T component = string.IsNullOrEmpty(name)
                              ? components.SingleOrDefault()
                              : components.SingleOrDefault(comp => comp.name == name);

            if (component == null && !string.IsNullOrEmpty(name))
            {
                Logger.Default.Error("GameObjectExtensions.Search(): Could not find '{0}' in '{1}'", name, self.name);
            }

            return component;
        }
    }
}
