/*
 * An NGUI widget's game object is connected to a logic-side connector. NGUI event messages such as
 * OnHover, OnPress, OnClick and OnDrag are forwarded to LogicConnector, mostly with the current
 * touch position. Extension components on the same object are registered by ComponentName in a
 * dictionary. Subclasses supply TemplateName plus Enable and Disable, and the IsEnabled setter
 * triggers these only on a real change. Names are kept unique among connection components under
 * the nearest UIPanel, or under the transform root when there is none.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.ExtensionComponents;
using Dalvevio.Unity.Interfaces.LogicConnection;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors.ExtensionComponents;
using Dalvevio.Unity.NGUI.Internal;
using RENSAREN.Core.Compability.Logging;

namespace Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicConnectors
{
	public abstract class AnLogicConnectionComponent : MonoBehaviour, ILogicConnectorComponent
	{
		public string Name;

		readonly Dictionary<string, IExtensionComponent> mComponents = new Dictionary<string, IExtensionComponent>();
		/// <summary>
		/// Reads the same mComponents dictionary by name through its indexer.
		/// </summary>
		readonly OptionalComponentAccessor mOptionalComponents;
		bool mIsEnabled;
		/// <summary>
		/// Records an outstanding press so its release can still be forwarded after the component
		/// is disabled.
		/// </summary>
		bool mIsDown = false;

		public abstract String TemplateName { get; }

		protected AnLogicConnectionComponent()
		{
			mOptionalComponents = new OptionalComponentAccessor(this);
		}

		protected virtual void Awake()
		{
			// Copies Unity's enabled state once. After Awake, only the IsEnabled setter changes
			// mIsEnabled.
			mIsEnabled = enabled;
			// Extension components already on the object are registered here. Later ones come
			// through AddOptionalComponent.
			foreach (AnExtensionComponent component in gameObject.GetComponents<AnExtensionComponent>())
			{
				AddOptionalComponent(component);
			}
		}

		protected abstract void Disable();
		protected abstract void Enable();

		public OptionalComponentAccessor OptionalComponents
		{
			get { return mOptionalComponents; }
		}

		public T AddOptionalComponent<T>() where T : class, IExtensionComponent
		{
			var output = gameObject.AddComponent(typeof (T)) as T;
			AddOptionalComponent(output);
			return output;
		}

		/// <summary>
		/// Also creates the logic object and registers it with LogicConnector. A null
		/// LogicConnector throws here.
		/// </summary>
		public TComponent AddOptionalComponent<TComponent, TLogic>()
			where TComponent : class, IExtensionComponent
			where TLogic : class, IExtensionComponentLogic, new()
		{
			var output = gameObject.AddComponent(typeof (TComponent)) as TComponent;
			output.ComponentLogic = new TLogic();
			AddOptionalComponent(output);
			LogicConnector.AddOptionalComponent(output.ComponentLogic);
			return output;
		}

		public void RemoveOptionalComponent<T>() where T : class, IExtensionComponent
		{
			// Finds one component of type T. If there is none, nothing happens.
			var component = gameObject.GetComponent(typeof (T)) as T;
			if (component != null)
			{
				RemoveOptionalComponent(component.ComponentName);
			}
		}

		public void SetViewportBounds(GameObject topLeft, GameObject bottomRight)
		{
			// Needs a UIViewport on this same object.
			UIViewport viewport = GetComponent<UIViewport>();
			viewport.topLeft = topLeft.transform;
			viewport.bottomRight = bottomRight.transform;
		}

		void AddOptionalComponent(IExtensionComponent component)
		{
			// A second component with the same ComponentName replaces the first in the dictionary.
			mComponents[component.ComponentName] = component;
			component.MainConnector = this;
		}

		void RemoveOptionalComponent(string componentName)
		{
			// Throws KeyNotFoundException when the name was never registered.
			IExtensionComponent component = mComponents[componentName];
			component.MainConnector = null;
			mComponents.Remove(componentName);
			LogicConnector.RemoveOptionalComponent(componentName);
		}

		#region API implementation
		/// <summary>
		/// Returns true when the proposal equals the current name or no other component uses it.
		/// Returns false and leaves Name unchanged when the name is taken.
		/// </summary>
		public bool SetUniqueName(string proposal)
		{
			if (proposal == Name)
			{
				return true;
			}

			List<string> names = GetExistingNames();
			if (names.Contains(proposal))
			{
				return false;
			}

			Name = proposal;

			return true;
		}

		public void SetUniqueName()
		{
			List<string> names = GetExistingNames();
			// A new name is generated only when Name is empty, null, or already used by another
			// component.
			if (string.IsNullOrEmpty(Name) || names.Contains(Name))
			{
				Name = FindUniqueName(TemplateName, names);
			}
		}

		List<string> GetExistingNames()
		{
			UIPanel panel = NGUITools.FindInParents<UIPanel>(gameObject);
			Transform parent = panel != null ? panel.transform : transform.root;
			IEnumerable<AnLogicConnectionComponent> components = parent
				.GetComponentsInChildren(typeof(AnLogicConnectionComponent), true)
				.OfType<AnLogicConnectionComponent>();

			// The true argument above includes inactive children. This component is excluded so
			// its own name never counts as a clash.
			return
				(from c in components where c != this select c.Name)
				.ToList();
		}
		#endregion

		#region NGUI Event receiving methods
		void OnHover(bool isOver)
		{
			if (LogicConnector == null || !mIsEnabled)
			{
				return;
			}

			if (isOver)
			{
				LogicConnector.InvokeOnMouseEnter();
			}
			else
			{
				LogicConnector.InvokeOnMouseLeave();
			}
		}

		void OnPress(bool isDown)
		{
			// isUp is true only for a release that follows a recorded press. That lets the release
			// through while disabled, so every forwarded down gets a matching up.
			bool isUp = !isDown && mIsDown;
			if (LogicConnector == null || !mIsEnabled && !isUp)
			{
				return;
			}

			if (isDown)
			{
				mIsDown = true;
				LogicConnector.InvokeOnMouseDown(CurrentTouchPosition);
			}
			else
			{
				mIsDown = false;
				LogicConnector.InvokeOnMouseUp(CurrentTouchPosition);
			}
		}

		protected void OnClick()
		{
			if (LogicConnector == null || !mIsEnabled)
			{
				return;
			}
			LogicConnector.InvokeOnMouseClick(CurrentTouchPosition);
		}

		void OnSelect(bool selected)
		{
			if (LogicConnector == null || !mIsEnabled)
			{
				return;
			}

			if (selected)
			{
				LogicConnector.InvokeOnSelect(CurrentTouchPosition);
			}
			else
			{
				LogicConnector.InvokeOnDeselect(CurrentTouchPosition);
			}
		}

		void OnDrag(Vector2 delta)
		{
			if (LogicConnector == null || !mIsEnabled)
			{
				return;
			}
			LogicConnector.InvokeOnDrag(delta.x, delta.y, Time.deltaTime);
		}

		void OnDrop(GameObject drag)
		{
		}

		/// <summary>
		/// Tooltips ignore the enabled state and need only a connector.
		/// </summary>
		void OnTooltip(bool show)
		{
			if (LogicConnector == null)
			{
				return;
			}

			if (show)
			{
				LogicConnector.InvokeOnShowToolTip();	
			}
			else
			{
				LogicConnector.InvokeOnHideToolTip();
			}
		}
		#endregion

		/// <summary>
		/// Falls back to Vector2.zero, with a debug log, when NGUI has no current touch.
		/// </summary>
		static Vector2 CurrentTouchPosition
		{
			get
			{
				if (UICamera.currentTouch != null)
				{
					return UICamera.currentTouch.pos;
				}

				Logger.Debug("AnLogicConnectionComponent: Current NGUI touch is null");

				return Vector2.zero;
			}
		}

		GameObject CurrentGameObjectHovered
		{
			get { return UICamera.currentTouch.current; }
		}

		public ILogicConnector LogicConnector { get; set; }

		/// <summary>
		/// Tries prefix plus 0, 1, 2 and so on. Example: prefix "Button" with names {"Button0",
		/// "Button1"} returns "Button2".
		/// </summary>
		protected static string FindUniqueName(string preFix, IEnumerable<string> names)
		{
			for (int number = 0; ; number++)
			{
				string name = string.Format("{0}{1}", preFix, number);
				if (!names.ContainsAotCompatible(name))
				{
					return name;
				}
			}
		}

		#region ILogicConnectorComponent Members
		public GameObject GameObject
		{
			get { return gameObject; }
		}

		/// <summary>
		/// Setting the same value again does nothing, so Enable and Disable run only on a change.
		/// </summary>
		public virtual bool IsEnabled
		{
			get { return mIsEnabled; }
			set
			{
				if (mIsEnabled == value)
				{
					return;
				}

				mIsEnabled = value;
				if (mIsEnabled)
				{
					Enable();
				}
				else
				{
					Disable();
				}
			}
		}

		public void Focus()
		{
			// Focuses by making this object NGUI's selected object.
			UICamera.selectedObject = gameObject;
		}
		#endregion


		public class OptionalComponentAccessor
		{
			readonly AnLogicConnectionComponent mDataRef;

			public OptionalComponentAccessor(AnLogicConnectionComponent dataRef)
			{
				mDataRef = dataRef;
			}

			IExtensionComponent this[string componentName]
			{
				get { return mDataRef.mComponents[componentName]; }
			}
		}
	}
}
