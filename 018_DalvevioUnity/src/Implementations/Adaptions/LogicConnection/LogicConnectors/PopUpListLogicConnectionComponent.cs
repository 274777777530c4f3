/*
 * Adapts an NGUI UIPopupList on the same GameObject to an ILogicPopupList connector, exposing its
 * selection, sprites, colours, padding, animation flag and position as properties. Awake fetches
 * the popup list and builds wrappers for its element list, its label and the "SlicedSprite" child.
 * Enable and Disable toggle only the label and sprite wrappers. OnSelectionChange forwards the
 * current selection to the logic side when a connector is present and the component is enabled.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors.ContentComponents;
using RENSAREN.Core.Compability.Logging;
using UnityEngine;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicConnectors.ContentComponents;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Enums;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.Extensions;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicConnectors;

namespace Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicConnectors
{
	[AddComponentMenu("NGUI/ToLogic/PopUpList Connector")]
	public class PopUpListLogicConnectionComponent : AnLogicConnectionComponent, IPopUpListLogicConnectionComponent
	{
		private UIPopupList mUIPopUpList;

		private ILogicPopupList LogicConnector { get { return base.LogicConnector as ILogicPopupList; } }

		/// <summary>
		/// The selection is read from the popup list at call time rather than passed in.
		/// </summary>
		private void OnSelectionChange()
		{
			if(LogicConnector != null && IsEnabled)
			{
				LogicConnector.InvokeOnSelectionChanged(mUIPopUpList.selection);
			}
		}

		protected override void Awake()
		{
			base.Awake();
			mUIPopUpList = GameObject.GetComponent<UIPopupList>();
			// The element container is built around the popup list instance itself, not around a
			// separate list.
			Elements = new ObjectContainerComponent<object>(mUIPopUpList);
			Text = new TextComponent(GameObject);
			SlicedSprite = new SpriteComponent(GameObject, "SlicedSprite");
		}

		public override string TemplateName { get { return "PopUpList"; } }

		protected override void Disable()
		{
			Text.Disable();
			SlicedSprite.Disable();
		}
		
		protected override void Enable()
		{
			Text.Enable();
			SlicedSprite.Enable();
		}

		public string Selection
		{
			get { return mUIPopUpList.selection; }
		}
		
		public IObjectContainerComponent<object> Elements { get; private set; }
		
		public IContentComponent<string> Text { get; private set; }
		
		public IColoredContentComponent<string> SlicedSprite { get; private set; }
		
		/// <summary>
		/// The setter writes the same sprite name to the popup list and to the SlicedSprite
		/// wrapper. The getter reads only the popup list, so a value set directly on SlicedSprite
		/// is not reflected here.
		/// </summary>
		public string Background
		{
			get { return mUIPopUpList.backgroundSprite; }
			set
			{
				mUIPopUpList.backgroundSprite = value;
				SlicedSprite.Value = value;
			}
		}
		
		public string Highlight
		{
			get { return mUIPopUpList.highlightSprite; }
			set { mUIPopUpList.highlightSprite = value; }
		}
		
		public Vector2 Padding
		{
			get { return mUIPopUpList.padding; }
			set { mUIPopUpList.padding = value; }
		}
		
		public bool IsAnimated
		{
			get { return mUIPopUpList.isAnimated; }
			set { mUIPopUpList.isAnimated = value; }
		}
		
		/// <summary>
		/// This reads and writes textColor, the colour of the list's entries.
		/// </summary>
		public Color TextColor
		{
			get { return mUIPopUpList.textColor; }
			set { mUIPopUpList.textColor = value; }
		}
		
		public Color BackgroundColor
		{
			get { return mUIPopUpList.backgroundColor; }
			set { mUIPopUpList.backgroundColor = value; }
		}

		public Color HighlightColor
		{
			get { return mUIPopUpList.highlightColor; }
			set { mUIPopUpList.highlightColor = value; }
		}

		public bool IsOpen
		{
			get { return mUIPopUpList.isOpen; }
		}

		/// <summary>
		/// Converts between the project's Position enum and UIPopupList.position through the
		/// ToPosition and ToUIPopupListPosition extension methods.
		/// </summary>
		public Position Position
		{
			get { return mUIPopUpList.position.ToPosition(); }
			set { mUIPopUpList.position = value.ToUIPopupListPosition(); }
		}
	}
}
