/*
 * Holds an entity's id and two component sets, one active and one deactivated, and moves
 * components between them. Reads such as GetComponent, TryGetComponent and HasComponent look only
 * at the active set. Removal by type clears both sets. A deactivated component stays on the entity
 * but is hidden from those reads until it is reactivated. ToString names the entity from its
 * NameComponent and falls back to its TemplateReferenceComponent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Locomotion;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.Unity;
using global::RENSAREN.Core.Compatibility.Components;
using global::RENSAREN.Core.Compatibility.Logging;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities
{
	/// <summary>
	/// Which entity it is.
	/// Which components it has.
	/// </summary>
	[Serializable]
	public class Entity
	{
		public readonly int Id;
		/// <summary>
		/// Active components. Every Get, TryGet and Has method without Deactivated in its name
		/// reads only this set.
		/// </summary>
		public readonly ComponentLookup Components = new ComponentLookup();
		public readonly ComponentLookup DeactivatedComponents = new ComponentLookup();


		/// <summary>
		/// Leaves Id at 0.
		/// </summary>
		public Entity()
		{
		}

		public Entity(int id)
		{
			Id = id;
		}

		public void AddComponent(IComponent component)
		{
			Components.Add(component);			
		}

		public void AddComponents(IEnumerable<IComponent> components)
		{
			foreach (var component in components)
			{
				Components.Add(component);
			}
		}

		internal bool RemoveComponent(IComponent component)
		{
			// The deactivated set is searched only if the active set did not hold the component.
			// True means one of the two sets removed it.
			return Components.Remove(component) || DeactivatedComponents.Remove(component);
		}

		public void RemoveComponents<T>() where T : IComponent
		{
			Components.RemoveAll<T>();
			DeactivatedComponents.RemoveAll<T>();
		}


		public IEnumerable<T> GetComponents<T>()
		{
			return Components.GetAll<T>();
		}

		public IEnumerable<T> GetDeactivatedComponents<T>()
		{
			return DeactivatedComponents.GetAll<T>();
		}

		public void DeactivateComponents<T>() where T : IComponent
		{
			MoveComponentsOfType<T>(Components, DeactivatedComponents);
		}

		private static void MoveComponentsOfType<T>(ComponentLookup from, ComponentLookup to) where T : IComponent
		{
			// ToArray takes a snapshot before RemoveAll, so the moved components survive even if
			// GetAll returns a lazy view over the lookup being cleared.
			var componentsOfType = from.GetAll<T>().ToArray();
			from.RemoveAll<T>();

			foreach (var component in componentsOfType)
			{
				to.Add(component);
			}
		}

		public void ReactivateComponents<T>() where T : IComponent
		{
			MoveComponentsOfType<T>(DeactivatedComponents, Components);
		}

		public bool DeactivateComponent(IComponent component)
		{
			// This check only logs. The component is still moved below if it is active.
			if (!ComponentTypeInformation.CanBeDeactivated(component.GetType()))
			{
				Logger.Default.Error(string.Format("{0}.{1}(entity: {2}, component: {3}): Tried to deactiate a component which was tagged with '{4}'",
					"Entity", "DeactivateComponent", this, component, "CannotDeactivateAttribute"));
			}
			// Returns false with no change when the component is not in the active set, including
			// when it is already deactivated.
			if (Components.Contains(component))
			{
				Components.Remove(component);
				DeactivatedComponents.Add(component);
				return true;
			}
			return false;
		}

		public bool ReactivateComponent(IComponent component)
		{
			if (DeactivatedComponents.Contains(component))
			{
				DeactivatedComponents.Remove(component);
				Components.Add(component);
				return true;
			}
			return false;
		}

		public T GetComponent <T>()
		{
			T component;
			// The TryGet result is ignored, so a missing component yields whatever TryGet leaves
			// in the out value. ToString treats null as absent.
			Components.TryGet(out component);
			return component;
		}

		public T GetDeactivatedComponent<T>() where T : IComponent
		{
			T component = default(T);
			// Unlike GetComponent, a missing deactivated component throws
			// InvalidOperationException instead of returning a default.
			if (!TryGetDeactivatedComponent(out component))
			{
				throw new InvalidOperationException(string.Format("Failed to retrieve deactivated component of type {0} from {1}", typeof(T).Name, this));
			}
			return component;
		}

		public bool TryGetComponent<T>(out T component) where T : IComponent
		{
			return Components.TryGet(out component);
		}

		public bool TryGetDeactivatedComponent<T>(out T component) where T : IComponent
		{
			return DeactivatedComponents.TryGet(out component);
		}

		public bool HasComponent<T>() where T : IComponent
		{
			T component;
			return Components.TryGet(out component);
		}

		public override string ToString()
		{
			// With Id 7 and a NameComponent named Guard, this gives Entity [7] [Guard]. With
			// neither name component, it gives Entity [7] [].
			var entityString = string.Format("Entity [{0}]", Id);
			string name = "";
			var nameComponent = this.GetComponent<NameComponent>();
			if (nameComponent != null)
			{
				name = nameComponent.Name;
			}
			else
			{
				var templateNameComponent = this.GetComponent<TemplateReferenceComponent>();
				if (templateNameComponent != null)
				{
					name = templateNameComponent.Name;
				}
			}

			entityString = string.Format("{0} [{1}]", entityString, name);

			return entityString;
		}
	}
}
