namespace Dalvevio.Core.Compatibility
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// An object made of components of any type, looked up by type; see Composite.
    /// </summary>
    public interface IComposite
    {
        void AddComponent(object component);

        void RemoveComponent(object component);

        /// <summary>
        /// The components assignable to T, subclasses and interface implementers included.
        /// </summary>
        IEnumerable<T> GetComponents<T>();

        IEnumerable<object> GetComponents(Type type);
    }
}
