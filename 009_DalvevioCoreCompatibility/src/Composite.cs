/*
 * Holds a mutable, ordered list of arbitrary component objects that callers can add to, remove
 * from, enumerate and filter by runtime type. Add forwards to AddComponent so
 * collection-initializer syntax works, and GetComponents<T> filters through the Type overload,
 * then casts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JsonFx.Json;

namespace Dalvevio.Core.Compatibility {
	[JsonIgnoreIEnumerable]
	public class Composite : IComposite, IEnumerable<object> {
		private List<object> mComponents = new List<object>();

		public List<object> Components {
			get { return mComponents; }
			set { mComponents = value; }
		}

		public void AddComponent(object component) {
			mComponents.Add(component);
		}
		public void Add(object component) {
			AddComponent(component);
		}
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
			return mComponents.GetEnumerator();
		}


		System.Collections.Generic.IEnumerator<object> IEnumerable<object>.GetEnumerator() {
			return mComponents.GetEnumerator();
		}

		public void RemoveComponent(object component) {
			mComponents.Remove(component);
		}

		public IEnumerable<T> GetComponents<T>() {
			return GetComponents(typeof (T)).Cast<T>();
		}

		public IEnumerable<object> GetComponents(Type type) {
			// IsInstanceOfType also matches subclasses and interface implementers; the filter runs
			// lazily against the live list.
			return mComponents.Where(type.IsInstanceOfType);
		}
	}
}
