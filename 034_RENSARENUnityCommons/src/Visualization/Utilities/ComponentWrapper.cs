/*
 * Wraps a component that a lookup may not have found, so callers can test for it through IsNull.
 */
using RENSAREN.Core.Compatibility.Coverage;
using UnityEngine;

namespace RENSAREN.UnityCommons.Visualization.Utilities
{
    [IgnoreForCoverage]
    public class ComponentWrapper<T> : IComponentWrapper<T> where T : Component
    {
        private readonly T mComponent;

        public ComponentWrapper(T component)
        {
            mComponent = component;
        }

        public T Component
        {
            get
            {
                return mComponent;
            }
        }

        public bool IsNull()
        {
            // T is constrained to Component, so this uses UnityEngine.Object equality and a
            // destroyed component also counts as null.
            return mComponent == null;
        }
    }
}
