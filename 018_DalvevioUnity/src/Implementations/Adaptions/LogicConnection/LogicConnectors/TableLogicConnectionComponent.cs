/*
 * Lays out IUserInterfaceBase panels in an NGUI UITable. Each Add call creates a named child group
 * object and anchors its panels under it. Group names are zero-padded seven-digit numbers taken
 * from a counter, and AddFirst and MoveElementToEnd only rename groups. Each add or remove sets a
 * flag that the next Update consumes to start one collider-update coroutine for the table.
 * Reposition asks the table to lay out now, or before Awake records the request for Awake to
 * apply.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using RENSAREN.Core.Compability.Logging;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicConnectors;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;

namespace Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicConnectors
{
	[AddComponentMenu("NGUI/ToLogic/Table Connector")]
	public class TableLogicConnectionComponent : AnLogicConnectionComponent, ITableConnectionComponent
	{
		/// <summary>
		/// "D7" pads to seven digits, so 42 becomes "0000042".
		/// </summary>
		private const string ID_FORMAT = "D7";

		private UITable UITable { get; set; }

		public bool AdjustDepth { get; set; }

		public bool ColliderScaleX;
		public bool ColliderScaleY;

		private bool mWantsReposition;
		
		public override string TemplateName { get { return "Table"; } }

		protected override void Awake()
		{
			base.Awake();
		
			UITable = GameObject.GetComponent<UITable>();
			// Applies a Reposition request made before UITable was fetched; the flag is false
			// otherwise.
			UITable.repositionNow = mWantsReposition;
		}

		protected override void Disable()
		{
		
		}
	
		protected override void Enable()
		{
		
		}

		public void Reposition()
		{
			if (UITable != null)
			{
				UITable.repositionNow = true;
			}
			else
			{
				mWantsReposition = true;
			}
		}

		/// <summary>
		/// Creates a group with no panel, so an empty entry takes a place in the table.
		/// </summary>
		public void AddSpacing()
		{
			CreateGroupObject();
			BeginUpdatingCollider();
		}

		public void Add(IUserInterfaceBase panel)
		{
			var groupObject = CreateGroupObject();

			AddPanelToGroup(panel, groupObject);

			BeginUpdatingCollider();
		}

		private int mGroupID;
		private int mPanelDepthOffset;
		private readonly List<IUserInterfaceBase> mContent = new List<IUserInterfaceBase>();

		/// <summary>
		/// The flag collapses several changes within one frame into a single collider update in
		/// Update.
		/// </summary>
		private bool mUpdatingCollider;

		private void BeginUpdatingCollider()
		{
			if (mUpdatingCollider) return;

			mUpdatingCollider = true;
		}

		private void Update()
		{
			if (mUpdatingCollider)
			{	
				mUpdatingCollider = false;
			
				StartCoroutine(ConnectionComponentUtilities.UpdateCollider(UITable.gameObject, ColliderScaleX, ColliderScaleY));
			}
		}

		private void AddPanelToGroup(IUserInterfaceBase panel, GameObject groupObject)
		{
			// The callback passed for the anchor is empty, so anything raised through it is
			// ignored.
			panel.InitializeWithAnchor(groupObject, (sender, args) => {});

			panel.Show();

			// mContent records each panel so ClearAllContent and Remove can dispose and untrack
			// it.
			mContent.Add(panel);
		}

		/// <summary>
		/// Each call advances mGroupID twice, once in GenerateNextId and once here. Successive
		/// groups are therefore named "0000000", "0000002" and "0000004".
		/// </summary>
		private GameObject CreateGroupObject()
		{
			var go = new GameObject(GenerateNextId());
			go.transform.parent = UITable.transform;
			go.transform.localScale = Vector3.one;
			go.transform.localPosition = new Vector3(go.transform.localPosition.x, go.transform.localPosition.y, 0);

			mGroupID++;

			return go;
		}

		private string GenerateNextId()
		{
			var id = mGroupID.ToString(ID_FORMAT);
			mGroupID++;

			return id;
		}

		public void Remove(IUserInterfaceBase panel)
		{
			if (UITable == null) return;

			// The matching children are snapshotted with ToArray before Dispose, because the test
			// queries the panel. A child matches when panel.IsChildOf(t) holds.
			var toDestroy = (from Transform t in UITable.transform where panel.IsChildOf(t) select t).ToArray();

			panel.Dispose();
			toDestroy.Apply(t => Destroy(t.gameObject));

			mContent.Remove(panel);

			BeginUpdatingCollider();
		}

		public void ClearAllContent()
		{
			// Destroys every child of the table, including spacing groups, and disposes every
			// tracked panel. mGroupID is not reset, so names after a clear continue from the last
			// counter value.
			var toDestroy = (from Transform t in UITable.transform select t).ToArray();
		
			foreach (var item in mContent)
			{
				item.Dispose();
			}

			toDestroy.Apply(t => Destroy(t.gameObject));

			mContent.Clear();

			BeginUpdatingCollider();
		}

		/// <summary>
		/// All panels in the array share one group. An empty array still creates an empty group.
		/// </summary>
		public void Add(IUserInterfaceBase[] panels)
		{
			var groupObject = CreateGroupObject();

			foreach (var panel in panels)
			{
				AddPanelToGroup(panel, groupObject);
			}

			BeginUpdatingCollider();
		}

		public void SetElementVisibility(IUserInterfaceBase panel, bool isVisible)
		{
			// Sets the active state of the whole group, so it also affects any other panels added
			// to the same group.
			var grids = from Transform t in UITable.transform where panel.IsChildOf(t) select t;

			grids.Apply(t => t.gameObject.SetActive(isVisible));
		}

		public void AddFirst(IUserInterfaceBase panel)
		{
			var groupObject = CreateGroupObject();

			AddPanelToGroup(panel, groupObject);

			// Renames the new group to "0000000", the same name the very first group received; the
			// counter has still advanced.
			groupObject.name = 0.ToString(ID_FORMAT);

			BeginUpdatingCollider();
		}

		public void MoveElementToEnd(IUserInterfaceBase panel)
		{
			var grids = from Transform t in UITable.transform where panel.IsChildOf(t) select t;

			// Each matching group gets a fresh id higher than every id issued before.
			grids.Apply(t => t.name = GenerateNextId());
		}
	}
}
