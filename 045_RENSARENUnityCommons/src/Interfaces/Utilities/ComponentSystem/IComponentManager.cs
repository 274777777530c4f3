using UnityEngine;

namespace RENSAREN.UnityCommons.Interfaces.Utilities.ComponentSystem
{
    /// <summary>
    /// Simple component system for Unity that allows a simple
    /// logic/ visual connection at appropriate points.
    /// </summary>
    public interface IComponentManager
    {
        /// <summary>
        /// Create a new GameComponent and register it with the GameObjects TComponent..
        /// If the GameObject already has components that fulfil the specified requirements,
        /// these are returned instead and additionally a new game object is created.
        /// This new game object will have the new component.
        /// </summary>
        TComponent CreateComponentConnector<TComponent>(GameObject go)
            where TComponent : UnityEngine.Component;

        /// <summary>
        /// This overload looks the target object up by name.
        /// </summary>
        TComponent CreateComponentConnector<TComponent>(string cmpName)
            where TComponent : UnityComponent;

        /// <summary>
        /// Creates the logic with its parameterless constructor and pairs it with a component on
        /// the named object.
        /// </summary>
        TLogic RegisterComponent<TLogic, TComponent>(string cmpName)
            where TLogic : IComponentController, new()
            where TComponent : UnityComponent;

        /// <summary>
        /// Same as above, for a given object rather than a name.
        /// </summary>
        TLogic RegisterComponent<TLogic, TComponent>(GameObject go)
            where TLogic : IComponentController, new()
            where TComponent : UnityComponent;

        /// <summary>
        /// Returns the logic paired with the component on the object.
        /// </summary>
        TLogic FetchComponent<TLogic, TComponent>(GameObject go)
            where TLogic : IComponentController, new()
            where TComponent : UnityComponent;

        /// <summary>
        /// Pairs existing logic with an existing component rather than making new ones.
        /// </summary>
        void RegisterToExistingComponent<TLogic, TComponent>(TLogic logic)
            where TLogic : IComponentController
            where TComponent : UnityComponent;

        /// <summary>
        /// Use this overload when the component is already at hand.
        /// </summary>
        void RegisterToExistingComponent<TLogic, TComponent>(TComponent component, TLogic logic)
            where TLogic : IComponentController
            where TComponent : UnityComponent;

        /// <summary>
        /// Finds a component of the given type.
        /// </summary>
        TComponent FindComponent<TComponent>()
            where TComponent : UnityComponent;
    }
}
