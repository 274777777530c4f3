using Dalvevio.GameLogic.Framework;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using FullSerializer;
using RENSAREN.Core.Compatibility;
using RENSAREN.Core.Compatibility.Components;
using RENSAREN.Core.Compatibility.Logging;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic
{
    /// <summary>
    /// Entities are primarily represented by a component that contains all of the references to the GameLogicComponent that somehow take
    /// place in the entity. They are thus the primary data structures of the gamelogic.
    /// </summary>
    [fsIgnoreIEnumberable]
    public class EntityTemplate : IIdentifiable, IInstantiable, IEntityTemplate
    {
        /// <summary>
        /// All of the Components that belong to a certain entity.
        /// </summary>
        public ExtendedList<IInstantiableComponent> Components { get; set; }

        /// <summary>
        /// This is the internal name of the template
        /// </summary>
        public string InternalName { get; set; }
        /// <summary>
        /// This contains the description of the entities in the Editor
        /// </summary>
        public string Description { get; set; } = "No Description";

        /// <summary>
        /// With the Constructor the components get initialized
        /// </summary>
        public EntityTemplate()
        {
            Components = new ExtendedList<IInstantiableComponent>();
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        private EntityTemplate(EntityTemplate template)
        {
            InternalName = template.InternalName;
            Id = template.Id;
            IsTemplateAgent = template.IsTemplateAgent;
            // Each component is replaced by its own Instantiate() result, so the copy never shares
            // component instances with the template. Description and PlayerId are not carried
            // over, so the copy keeps the default description and a PlayerId of zero.
            Components = new ExtendedList<IInstantiableComponent>(template.Components, c => (IInstantiableComponent)c.Instantiate());
        }

        public int Id { get; set; }

        /// <summary>
        /// Keeps exactly one TemplateReferenceComponent, reusing an existing one, and points it at
        /// this template's InternalName and Id. Returns this so calls can be chained.
        /// </summary>
        public IEntityTemplate AddReferenceToSelf()
        {
            var templateReference = GetComponent<TemplateReferenceComponent>();
            if (templateReference == null)
            {
                templateReference = new TemplateReferenceComponent();
                Add(templateReference);
            }

            templateReference.Name = InternalName;
            templateReference.Reference = Id;
            return this;
        }

        /// <summary>
        /// This function returns the first component of the entity that is of the given type.
        /// </summary>
        public T GetComponent<T>()
        {
            // Returns the component that comes first in list order, or the default of T (null for
            // reference types) if there is none.
            return Components.OfType<T>().FirstOrDefault();
        }

        public bool HasComponent<T>()
        {
            return Components.Exists(c => c is T);
        }

        #region IEnumerable implementation
        IEnumerator<IComponent> IEnumerable<IComponent>.GetEnumerator()
        {
            return Components.Cast<IComponent>().GetEnumerator();
        }

        public IEnumerator<IInstantiableComponent> GetEnumerator()
        {
            return Components.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
        #endregion

        #region IIdentifiable implementation
        ulong IIdentifiable.Id { get { return (ulong)Id; } }
        #endregion

        #region IInstantiable implementation
        public object Instantiate()
        {
            // The copy goes through AddReferenceToSelf, so every instance carries a reference back
            // to the template it came from.
            var theInstance = new EntityTemplate(this);
            theInstance.AddReferenceToSelf();
            return theInstance;
        }
        #endregion

        #region IEntityTemplate implementation
        public IEnumerable<T> GetComponents<T>()
        {
            return Components.OfType<T>();
        }

        public void Add(IInstantiableComponent component)
        {
            Components.Add(component);
        }

        public void Add(IEnumerable<IInstantiableComponent> components)
        {
            Components.AddRange(components);
        }

        /// <summary>
        /// Removes all components of type T.
        /// </summary>
        /// <typeparam name="T">Where T is IInstantiableComponent</typeparam>
        public void Remove<T>() where T : IInstantiableComponent
        {
            // The matches go into a list first, because removing items while Components is still
            // being enumerated would make the enumeration fail.
            var componentsToRemove = Components.Where(i => i is T).ToList();
            foreach (var component in componentsToRemove)
            {
                Components.Remove(component);
            }
        }
        #endregion

        /// <summary>
        /// gets set to true if the entityTemplate is used as TemplateAgent in his internal EntityCalculation
        /// </summary>
        public bool IsTemplateAgent { get; set; }

        public int PlayerId { get; set; }
    }
}
