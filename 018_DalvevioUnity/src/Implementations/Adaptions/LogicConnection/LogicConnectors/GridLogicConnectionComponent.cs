/*
 * Connects an NGUI UIGrid to the logic side. Add places each batch of created UI elements under a
 * fresh numbered group object beneath the grid, and Remove destroys the first group that contains
 * all given elements. Both only set a flag, and the next Update turns it into a single
 * collider-update coroutine, so several changes in one frame cost one update.
 */
using System.Linq;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using UnityEngine;

namespace Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicConnectors
{
    [AddComponentMenu( "NGUI/ToLogic/Grid Connector" )]
    public class GridLogicConnectionComponent : AnLogicConnectionComponent, Interfaces.LogicConnection.LogicConnectors.IGridConnectionComponent
    {
        public UIGrid UIGrid { get; set; }

        public bool AdjustDepth { get; set; }
        public int MaxPerLine
        {
            get
            {
                return UIGrid.maxPerLine;
            }
            set
            {
                UIGrid.maxPerLine = value;
            }
        }

        private int mGroupID;

        /// <summary>
        /// Running depth offset shared by all Add calls, so elements keep climbing in depth across
        /// batches while AdjustDepth is on.
        /// </summary>
        private int mPanelDepthOffset;

        private bool mUpdatingCollider;

// ReSharper disable once InconsistentNaming
        public bool ColliderScaleX;

// ReSharper disable once InconsistentNaming
        public bool ColliderScaleY;

        public override string TemplateName
        {
            get
            {
                return "Grid";
            }
        }


        protected override void Awake()
        {
            base.Awake();
            UIGrid = GameObject.GetComponent<UIGrid>();
        }

        protected override void Disable()
        {
        }

        protected override void Enable()
        {
        }

        public void Reposition()
        {
            UIGrid.repositionNow = true;
        }

        public void Add( System.Collections.Generic.IEnumerable<Interfaces.LogicConnection.CreatedUI.IUserInterfaceBase> uiElements )
        {
            // Group names come from a counter formatted with D2, so 3 becomes "03" and 120 stays
            // "120".
            var group = new GameObject( mGroupID.ToString( "D2" ) );
            group.transform.parent = UIGrid.transform;
            group.transform.localScale = Vector3.one;
            mGroupID++;

            foreach ( var uiElement in uiElements )
            {
                // Each element is anchored to the new group with a callback that does nothing.
                uiElement.InitializeWithAnchor( group, (o, args) => {} );
                uiElement.Show();
                if ( AdjustDepth )
                    uiElement.AdjustDepth( mPanelDepthOffset++ );
            }

            BeginUpdatingCollider();
        }

        public void Remove( System.Collections.Generic.IEnumerable<Interfaces.LogicConnection.CreatedUI.IUserInterfaceBase> uiElements )
        {
            foreach (Transform group in UIGrid.transform)
            {
                // Enumerable.All is true for an empty sequence, so passing no elements removes the
                // first group.
                if (uiElements.All(u => u.IsChildOf(@group)))
                {
                    // Detaching first takes the group out of the grid immediately, since Destroy
                    // only takes effect at the end of the frame. The break stops iterating over
                    // children that were just changed.
                    @group.parent = null;
                    Destroy(@group.gameObject);
                    break;
                }
            }

            BeginUpdatingCollider();
        }

        private void BeginUpdatingCollider()
        {
            if ( mUpdatingCollider ) return;
            mUpdatingCollider = true;
        }

        private void Update()
        {
            if ( mUpdatingCollider )
            {
                mUpdatingCollider = false;
                StartCoroutine( ConnectionComponentUtilities.UpdateCollider( UIGrid.gameObject, ColliderScaleX, ColliderScaleY ) );
            }
        }
    }
}
