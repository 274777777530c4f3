/*
 * Adapts an NGUI UISlider on the same GameObject to an ILogicSlider connector. Awake resets the
 * value to 0 and wraps the "Background" and "Foreground" sprites, plus the "Thumb" sprite when
 * that child exists. OnSliderChange reports the current value to the logic side while the
 * component is enabled. Enable and Disable toggle the sprite wrappers and switch the BoxColliders
 * under the GameObject on or off.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors.ContentComponents;
using RENSAREN.Core.Compability.Logging;
using UnityEngine;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicConnectors.ContentComponents;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicConnectors;

namespace Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicConnectors
{
	[AddComponentMenu("NGUI/ToLogic/Slider Connector")]
	public class SliderLogicConnectionComponent : AnLogicConnectionComponent, ISliderLogicConnectionComponent
	{
		private ILogicSlider LogicConnector { get { return base.LogicConnector as ILogicSlider; } }

		private UISlider UISlider { get; set; }

		/// <summary>
		/// Reports Value as read at call time. The call does nothing when no ILogicSlider connector
		/// is attached or the component is disabled.
		/// </summary>
		public void OnSliderChange()
		{
			if(LogicConnector == null || !IsEnabled) return;
		
			LogicConnector.InvokeOnValueChanged(Value);
		}

		protected override void Awake()
		{
			base.Awake();
			UISlider = GameObject.GetComponent<UISlider>();
			UISlider.sliderValue = 0;
			Background = new SpriteComponent(GameObject, "Background");
			Foreground = new SpriteComponent(GameObject, "Foreground");

			// Thumb is optional and stays null without a "Thumb" child, which is why Enable and
			// Disable check it before use.
			if (GameObject.transform.FindChild("Thumb") != null)
			{
				Thumb = new SpriteComponent(GameObject, "Thumb");
			}
		}

		public float Value
		{
			get { return UISlider.sliderValue; }
			set { UISlider.sliderValue = value; }
		}

		public int NumberOfSteps
		{
			get { return UISlider.numberOfSteps; }
			set { UISlider.numberOfSteps = value; }
		}

		public IColoredContentComponent<string> Background { get; private set; }
		
		public IColoredContentComponent<string> Foreground { get; private set; }

		public IColoredContentComponent<string> Thumb { get; private set; }

		public override string TemplateName { get { return "Slider"; } }

		protected override void Disable()
		{
			Background.Disable();
			Foreground.Disable();
			if (Thumb != null)
			{
				Thumb.Disable();
			}
	
			SetColliderState(false);
		}

		private void SetColliderState(bool state)
		{
			// GetComponentsInChildren includes this GameObject's own collider, but by default it
			// skips inactive children, so colliders on inactive children keep their state.
			var colliders = gameObject.GetComponentsInChildren<BoxCollider>();
			foreach (var collider in colliders)
			{
				collider.enabled = state;
			}
		}
		
		protected override void Enable()
		{
			Background.Enable();
			Foreground.Enable();
			if (Thumb != null)
			{
				Thumb.Enable();
			}

			SetColliderState(true);
		}
	}
}
