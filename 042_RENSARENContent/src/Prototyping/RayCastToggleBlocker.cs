/*
 * Lets the user cycle with a key through groups of cells and keeps the selected group visible.
 * Each frame, any renderer on a chosen layer that lies between a selected cell and the main camera
 * is hidden. Start collects, for each root in RayCastTargets, the direct children whose names
 * contain CellName, and can color them per root. Every Update first turns back on whatever the
 * previous frame hid, then runs the hit test again. Hidden objects therefore stay hidden only
 * while they still block a cell.
 */
using UnityEngine;
using System.Collections.Generic;

namespace RENSAREN.Content.Prototyping
{
    [AddComponentMenu("Prototyping/RayCast Toggle Blocker")]
    public class RayCastToggleBlocker : MonoBehaviour
    {
        public GameObject[]         RayCastTargets;
        public string               RayCastLayerName;
        public KeyCode              ToggleKey;
        public string               CellName;
        public bool                 Colorize;
        public Color[]              HexColors;
    
        private LayerMask           mRayCastLayer;
        private int                 mCurrentRayCastTarget;
        private int                 mRayCastTargetCount;
        private List<List<GameObject>>  mCellList;
        private LinkedList<GameObject>  mDeactivatedRenderers;
    
        void Start()
        {
            mRayCastLayer = 1 << LayerMask.NameToLayer(RayCastLayerName);
            mCurrentRayCastTarget = 0;
            mRayCastTargetCount = RayCastTargets.Length;
            mCellList = new List<List<GameObject>>();
            mDeactivatedRenderers = new LinkedList<GameObject>();
                                
            // When CellName is null, cells are matched against a fixed default name.
            if (CellName == null)                            
                CellName = "hexagon_cylinder";     
        
            int pos = 0;
        
            foreach(GameObject root in RayCastTargets)
            {                
            
                List<GameObject> cellList = new List<GameObject>();
            
                foreach(var v in root.transform)
                {
                                                        
                    Transform child = (Transform) v;
                    
                    if (!child.gameObject.name.Contains(CellName))
                    {
                        continue;
                    }    
                
                    cellList.Add(child.gameObject);                                            
                    // The color index is the root's position in RayCastTargets, not the cell's.
                    // With Colorize on, HexColors needs at least one entry per root.
                    if (Colorize)
                        child.renderer.material.color = HexColors[pos];
                }
            
                mCellList.Add(cellList);
                pos++;
                        
            }
        
            // A ToggleKey of None falls back to LeftShift.
            if (ToggleKey == KeyCode.None)
                ToggleKey = KeyCode.LeftShift;
        
        }    
    
        // Update is called once per frame
        void Update ()
        {            
            if (Input.GetKeyUp(ToggleKey))
            {
                // The index runs from 0 to mRayCastTargetCount, and the top value means no group
                // is selected. With two roots, key releases cycle 0, 1, 2 (off), 0.
                mCurrentRayCastTarget++;
                if(mCurrentRayCastTarget > mRayCastTargetCount)
                    mCurrentRayCastTarget = 0;            
            }
        
            // Re-enabling before the new test means an object shows again as soon as it no longer
            // blocks any selected cell.
            ResetToggledObjects();
            
            if (mCurrentRayCastTarget < mRayCastTargetCount)
                HitTest();
            
            
            
          }
    
        private void ResetToggledObjects()
        {
            foreach(GameObject renderer in mDeactivatedRenderers)
                renderer.transform.renderer.enabled = true;        

            mDeactivatedRenderers.Clear();
        }
    
        private void HitTest()
        {
            foreach(GameObject cellObject in mCellList[mCurrentRayCastTarget])
            {                                                                
                // ScreenPointToRay through the cell's screen point gives the camera-to-cell
                // direction. Reversing it and starting at the cell makes the ray run from the cell
                // toward the camera.
                Ray ray = Camera.main.ScreenPointToRay(Camera.main.WorldToScreenPoint(cellObject.transform.position));            
                ray.direction = -ray.direction;
            
                ray.origin = cellObject.transform.position;
        
                // Everything on the layer within 500 units is hidden and listed. One object hit
                // from several cells is listed more than once, which does no harm because
                // re-enabling can be repeated.
                RaycastHit[] hits = Physics.RaycastAll(ray, 500f, mRayCastLayer);
                                                                        
                for (int i = 0; i < hits.Length; i++)
                {                     
                    mDeactivatedRenderers.AddLast(hits[i].transform.gameObject);
                    hits[i].transform.renderer.enabled = false;
                }
                                            
            }
        }
    }    
}
