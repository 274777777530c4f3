/*
 * Adapts an NGUI UISlider on the same GameObject as a progress bar, exposing its value and step
 * count and wrapping its "Background" and "Foreground" child sprites. No events are forwarded to a
 * logic connector.
 */
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicConnectors.ContentComponents;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors.ContentComponents;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using RENSAREN.Core.Compability.Logging;
using UnityEngine;

namespace Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicConnectors
{
	[AddComponentMenu("NGUI/ToLogic/ProgressBar Connector")]
	public class ProgressBarLogicConnectionComponent : AnLogicConnectionComponent, IProgressBarLogicConnectionComponent
	{
		private ILogicProgressbar LogicConnector { get { return base.LogicConnector as ILogicProgressbar; } }

		private UISlider UIProgressBar { get; set; }

		protected override void Awake()
		{
			base.Awake();
			UIProgressBar = GameObject.GetComponent<UISlider>();
			// Resetting to 0 here overrides any value serialized on the slider, so the bar starts
			// empty.
			UIProgressBar.value = 0;
			Background = new SpriteComponent(GameObject, "Background");
			Foreground = new SpriteComponent(GameObject, "Foreground");
		}

		public override string TemplateName { get { return "ProgressBar"; } }

		/// <summary>
		/// Disable and Enable toggle only the two sprite wrappers; the UISlider itself is left as
		/// it is.
		/// </summary>
		protected override void Disable()
		{
			Background.Disable();
			Foreground.Disable();
		}
		
		protected override void Enable()
		{
			Background.Enable();
			Foreground.Enable();
		}

		public float Value
		{
			get { return UIProgressBar.sliderValue; }
			set { UIProgressBar.sliderValue = value; }
		}

		public int NumberOfSteps
		{
			get { return UIProgressBar.numberOfSteps; }
			set { UIProgressBar.numberOfSteps = value; }
		}
		
		public IColoredContentComponent<string> Background { get; private set; }
		
		public IColoredContentComponent<string> Foreground { get; private set; }
	}
}
