/*
 * Wraps a component composite and gives it an id by keeping that id inside a hidden IdComponent
 * stored among the components; the Id property reads and writes through that component.
 * AddComponent and RemoveComponent refuse IdComponent instances, so callers cannot add a second id
 * or strip the existing one, while queries and enumeration pass straight to the wrapped composite.
 * The Add method together with IEnumerable lets the type be filled with C# collection-initializer
 * syntax.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using JsonFx.Json;

namespace Dalvevio.GameLogic.Framework
{
    /// <summary>
    /// A dynamic container of components, which are itself identifiable by an internal id component.
    /// </summary>
    [JsonIgnoreIEnumerable]
    public class IdentifiableComposite : IIdentifiableComposite, IEnumerable<object>
    {
        #region IIdComponent
        /// <summary>
        /// Being internal, it cannot be created outside this assembly; equality and hashing depend
        /// on the id alone, so two instances with equal ids compare equal.
        /// </summary>
        internal class IdComponent
        {
            public ulong Id { get; set; }

            #region Equality Members
            bool Equals(IdComponent other)
            {
                return Id == other.Id;
            }

            public override bool Equals(object obj)
            {
                if (ReferenceEquals(null, obj)) return false;
                if (ReferenceEquals(this, obj)) return true;
                // Exact type match, so an instance of a derived type is never equal to an
                // IdComponent.
                if (obj.GetType() != GetType()) return false;
                return Equals((IdComponent) obj);
            }

            public override int GetHashCode()
            {
                return Id.GetHashCode();
            }
            #endregion
        }
        #endregion
        
        #region Fields
          private readonly Core.Compatibility.Composite mComposite;
        #endregion

        #region Properties

        public List<object> Components
        {
            get { return mComposite.Components; }
            // The setter replaces the whole list without the IdComponent checks, and Id afterwards
            // reads from the new list.
            set { mComposite.Components = value; }
        }
        #endregion

        [UsedImplicitly]
        public static IdentifiableComposite CreateForDeserialization()
        {
            return new IdentifiableComposite();
        }

        /// <summary>
        /// Adds no IdComponent; an object made this way must receive its id component through the
        /// Components list before Id is read.
        /// </summary>
        private IdentifiableComposite()
        {
            mComposite = new Core.Compatibility.Composite();
        }

        public IdentifiableComposite(ulong id) : this(id, new Core.Compatibility.Composite())
        {
        }

        public IdentifiableComposite(ulong id, Core.Compatibility.Composite composite)
        {
            mComposite = composite;
            // The id becomes an ordinary component of the supplied composite, which the caller may
            // still hold a reference to.
            mComposite.AddComponent(new IdComponent {Id = id});
        }

        public void SetId(ulong id)
        {
            Id = id;
        }

        #region Implementation of IComposite

        public IEnumerable<T> GetComponents<T>()
        {
            return mComposite.GetComponents<T>();
        }

        public IEnumerable<object> GetComponents(Type type)
        {
            return mComposite.GetComponents(type);
        }

        public void AddComponent(object component)
        {
            ValidateComponentIsNoIdComponent(component);
            mComposite.Add(component);
        }

        public void RemoveComponent(object component)
        {
            ValidateComponentIsNoIdComponent(component);
            mComposite.RemoveComponent(component);
        }

        private static void ValidateComponentIsNoIdComponent(object component)
        {
            if (component is IdComponent)
            {
                throw new ArgumentException("Cannot remove IdComponent from IdentifiableComposite!");
            }
        }

        #endregion

        #region Implementation of IIdentifiable

        /// <summary>
        /// Gets or sets the unique Identifier.
        /// </summary>
        public ulong Id
        {
            get { return mComposite.SingleComponent<IdComponent>().Id; }
            private set { mComposite.SingleComponent<IdComponent>().Id = value; }
        }

        #endregion

        #region Implementation of IEnumerable<object>

        public IEnumerator<object> GetEnumerator()
        {
            return Components.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion

        /// <summary>
        /// Creating shorthand syntax for AddComponent().
        /// </summary>
        public void Add(object component)
        {
            AddComponent(component);
        }
    }
}
