// Stand-in for Codify's Utilities: finds the outermost CodeAccess components of a hierarchy.
using System.Collections.Generic;
using UnityEngine;

namespace Codify
{
    public static class Utilities
    {
        /// <summary>
        /// Adds to results the CodeAccess on root, or else those found below it, not looking below
        /// an object that carries one (its nested accesses are reached through GetSubAccess).
        /// </summary>
        public static void FindImmediateCodeAccessComponents(Transform root, List<CodeAccess> results)
        {
            if (root == null)
                return;
            CodeAccess access = root.GetComponent<CodeAccess>();
            if (access != null)
            {
                results.Add(access);
                return;
            }
            for (int i = 0; i < root.childCount; i++)
                FindImmediateCodeAccessComponents(root.GetChild(i), results);
        }
    }
}
