using RENSAREN.UnityCommons.Interfaces.Utilities.ComponentSystem;
using UnityEngine;

namespace RENSAREN.UnityCommons.Utilities.LogicConnection
{
    /// <summary>
    /// Pairs logic controllers with the Unity components that show them: the component holds its
    /// controller and the controller its component. A component already on the object is reused
    /// rather than added twice.
    /// </summary>
    public class ComponentManager : IComponentManager
    {
        public TComponent CreateComponentConnector<TComponent>(GameObject go)
            where TComponent : Component
        {
            var component = go.GetComponent<TComponent>();
            return component != null ? component : go.AddComponent<TComponent>();
        }

        /// <summary>
        /// An object of that name that does not exist yet is created.
        /// </summary>
        public TComponent CreateComponentConnector<TComponent>(string cmpName)
            where TComponent : UnityComponent
        {
            return CreateComponentConnector<TComponent>(GameObject.Find(cmpName) ?? new GameObject(cmpName));
        }

        public TLogic RegisterComponent<TLogic, TComponent>(string cmpName)
            where TLogic : IComponentController, new()
            where TComponent : UnityComponent
        {
            var logic = new TLogic();
            RegisterToExistingComponent(CreateComponentConnector<TComponent>(cmpName), logic);
            return logic;
        }

        public TLogic RegisterComponent<TLogic, TComponent>(GameObject go)
            where TLogic : IComponentController, new()
            where TComponent : UnityComponent
        {
            var logic = new TLogic();
            RegisterToExistingComponent(CreateComponentConnector<TComponent>(go), logic);
            return logic;
        }

        /// <summary>
        /// A component that has no logic of that type yet gets a new one.
        /// </summary>
        public TLogic FetchComponent<TLogic, TComponent>(GameObject go)
            where TLogic : IComponentController, new()
            where TComponent : UnityComponent
        {
            var component = go.GetComponent<TComponent>();
            if (component != null && component.Controller is TLogic)
                return (TLogic) component.Controller;
            return RegisterComponent<TLogic, TComponent>(go);
        }

        /// <summary>
        /// Pairs the logic with the first component of that type in the scene.
        /// </summary>
        public void RegisterToExistingComponent<TLogic, TComponent>(TLogic logic)
            where TLogic : IComponentController
            where TComponent : UnityComponent
        {
            RegisterToExistingComponent(FindComponent<TComponent>(), logic);
        }

        /// <summary>
        /// Replaces any controller the component had before.
        /// </summary>
        public void RegisterToExistingComponent<TLogic, TComponent>(TComponent component, TLogic logic)
            where TLogic : IComponentController
            where TComponent : UnityComponent
        {
            component.Controller = logic;
            logic.Component = component;
        }

        public TComponent FindComponent<TComponent>()
            where TComponent : UnityComponent
        {
            return Object.FindObjectOfType<TComponent>();
        }
    }
}
