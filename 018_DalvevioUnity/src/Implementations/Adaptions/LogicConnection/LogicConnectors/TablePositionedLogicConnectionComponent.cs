/*
 * Lays out panels in an NGUI UITable by giving each added item its own child "group" GameObject.
 * Each group is named from a counter formatted as seven zero-padded digits, so group names decide
 * the order: AddFirst and MoveElementToEnd only rename groups. Content changes only raise a flag,
 * and the next Update starts a single coroutine that refits the table's collider. Panels are
 * tracked in mContent so that ClearAllContent can dispose them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors;
using RENSAREN.Client.UserInterface.ExtensionComponents;

namespace Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicConnectors
{
    [UnityEngine.AddComponentMenu("NGUI/ToLogic/Table Positioned Connector")]
    public class TablePositionedLogicConnectionComponent : AnLogicConnectionComponent, ITablePositionedConnectionComponent
    {
        private const string ID_FORMAT = "D7";
        private readonly List<IUserInterfaceBase> mContent = new List<IUserInterfaceBase>();
        private int mGroupID;
        private int mPanelDepthOffset;
        private bool mUpdatingCollider;
        /// <summary>
        /// Passed through to ConnectionComponentUtilities.UpdateCollider on each collider refresh.
        /// </summary>
        public bool ColliderScaleX;
        public bool ColliderScaleY;

        protected override void Awake()
        {
            base.Awake();
            Table = GameObject.GetComponent<UITable>();
            // Replays a Reposition call made before Awake, when Table was still null.
            Table.repositionNow = mWantsReposition;
        }

        private UITable Table { get; set; }

        public override string TemplateName
        {
            get { return "TablePositioned"; }
        }

        protected override void Disable()
        {
        }

        protected override void Enable()
        {
        }

        private bool mWantsReposition = false;

        public void Reposition()
        {
            if (Table != null)
            {
                Table.repositionNow = true;
            }
            else
            {
                mWantsReposition = true;
            }
        }

        public bool AdjustDepth { get; set; }

        public void AddSpacing()
        {
            CreateGroupObject();
            BeginUpdatingCollider();
        }

        public void Add(IUserInterfaceBase panel)
        {
            var group = CreateGroupObject();
            AddPanelToGroup(panel, group);
            BeginUpdatingCollider();
        }

        /// <summary>
        /// Only raises a flag, so several changes in one frame lead to one collider update in the
        /// next Update.
        /// </summary>
        private void BeginUpdatingCollider()
        {
            if (mUpdatingCollider)
            {
                return;
            }

            mUpdatingCollider = true;
        }

        private void Update()
        {
            if (mUpdatingCollider)
            {
                mUpdatingCollider = false;
                // Needs Table, which Awake assigns.
                StartCoroutine(ConnectionComponentUtilities.UpdateCollider(Table.gameObject, ColliderScaleX, ColliderScaleY));
            }
        }

        private void AddPanelToGroup(IUserInterfaceBase panel, UnityEngine.GameObject group)
        {
            // The panel is anchored under its group with an empty callback, shown, and recorded
            // for later disposal.
            panel.InitializeWithAnchor(group, delegate { });
            panel.Show();
            mContent.Add(panel);
        }

        private UnityEngine.GameObject CreateGroupObject()
        {
            var group = new UnityEngine.GameObject(GenerateNextId());
            group.transform.parent = Table.transform;
            group.transform.localScale = UnityEngine.Vector3.one;
            group.transform.localPosition = new UnityEngine.Vector3(group.transform.localPosition.x, group.transform.localPosition.y, 0);
            // The counter advances again here as well as in GenerateNextId, so names step by 2.
            // For example, the first group is "0000000", the next is "0000002", and the counter
            // then stands at 4.
            mGroupID++;

            return group;
        }

        private string GenerateNextId()
        {
            var groupString = mGroupID.ToString(ID_FORMAT);
            mGroupID++;
            return groupString;
        }

        public void Remove(IUserInterfaceBase panel)
        {
            // Does nothing before Awake has assigned Table.
            if (Table == null)
            {
                return;
            }

            // Every direct child group for which panel.IsChildOf holds is destroyed after the
            // panel is disposed; Unity performs the Destroy at the end of the frame.
            var transforms = Table.transform.Cast<UnityEngine.Transform>().Where(panel.IsChildOf).ToArray();
            panel.Dispose();

            transforms.Apply(t => UnityEngine.Object.Destroy(t.gameObject));
            mContent.Remove(panel);
            BeginUpdatingCollider();
        }

        public void ClearAllContent()
        {
            // Takes all children, including spacing groups that hold no panel.
            var transforms = Table.transform.Cast<UnityEngine.Transform>().ToArray();
            foreach (var panel in mContent)
            {
                panel.Dispose();
            }

            transforms.Apply(t => UnityEngine.Object.Destroy(t.gameObject));
            mContent.Clear();
            BeginUpdatingCollider();
        }

        /// <summary>
        /// All panels passed in share one group, so they sit in a single table cell.
        /// </summary>
        public void Add(IUserInterfaceBase[] panels)
        {
            var group = CreateGroupObject();

            foreach (var panel in panels)
            {
                AddPanelToGroup(panel, group);
            }
            BeginUpdatingCollider();
        }

        public void SetElementVisibility(IUserInterfaceBase panel, bool isVisible)
        {
            // Shows or hides the whole group that holds the panel, not just the panel.
            Table.transform.Cast<UnityEngine.Transform>().Where(panel.IsChildOf).Apply(t => t.gameObject.SetActive(isVisible));
        }

        public void AddFirst(IUserInterfaceBase panel)
        {
            var group = CreateGroupObject();
            AddPanelToGroup(panel, group);
            // Existing groups get fresh IDs in their current order, so none of them keeps the
            // lowest ID.
            Table.transform.Cast<UnityEngine.Transform>().Where(t => t != group.transform).OrderBy(t => t.name).ToArray().Apply(t => t.name = GenerateNextId());
            // For example, with groups "0000000" and "0000002" and the counter at 4, the new group
            // is first named "0000004". The old groups become "0000006" and "0000007", and the new
            // group then takes "0000000".
            group.name = 0.ToString(ID_FORMAT);
            BeginUpdatingCollider();
        }

        public void MoveElementToEnd(IUserInterfaceBase panel)
        {
            // Gives the panel's group a fresh ID above all others so that it sorts last. No
            // reposition or collider update is requested.
            Table.transform.Cast<UnityEngine.Transform>().Where(panel.IsChildOf).Apply(t => t.name = GenerateNextId());
        }
    }
}
