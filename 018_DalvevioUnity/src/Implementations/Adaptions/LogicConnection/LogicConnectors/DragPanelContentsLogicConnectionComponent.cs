/*
 * Connection component for drag-to-scroll widgets. At Awake it caches the UIDragScrollView on the
 * same object so the logic side can set its scroll view. Its Enable and Disable do nothing.
 */
using UnityEngine;

using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors;

namespace Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicConnectors
{
	[AddComponentMenu("NGUI/ToLogic/Drag Panel Contents Connector")]
	public class DragPanelContentsLogicConnectionComponent : AnLogicConnectionComponent, IDragPanelContentsConnectionComponent
	{
		protected override void Awake()
		{
			base.Awake();
			UIDragPanelContents = GetComponent<UIDragScrollView>();
		}

		UIDragScrollView UIDragPanelContents { get; set; }

		#region IDragPanelContentsConnectionComponent Members

		public override string TemplateName
		{
			get { return "DragPanelContents"; }
		}

		protected override void Disable()
		{
		}

		protected override void Enable()
		{
		}

		public UIScrollView DraggablePanel
		{
			// Write-only. It throws when used before Awake or when the object has no
			// UIDragScrollView.
			set { UIDragPanelContents.scrollView = value; }
		}
		#endregion
	}
}
