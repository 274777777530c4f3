/*
 * Builds a staircase-like path of tiles snapped to whole units between two transforms, then fades
 * the tiles out one after another. Execute hides every child of this object and walks from a
 * rounded start point toward a rounded end point in unit steps, chosen at random along x, z or the
 * diagonal. For each step it takes a hidden child, places and orients it, and wraps its renderer
 * in an AetherTile. Update ages those tiles and drops the ones whose renderers have switched off.
 * Once the list is empty after an Execute, it clears the started flag and invokes CallBack once.
 */
using System;
using UnityEngine;
using System.Collections.Generic;


namespace RENSAREN.Content.TechArt
{
    public class AetherPath : MonoBehaviour
    {
        public Transform start;
        public Transform end;
        /// <summary>
        /// Multiplier on frame time when tiles age, so 2 makes every tile fade twice as fast.
        /// </summary>
        public float speed = 1.0f;
        /// <summary>
        /// Extra lifetime per path index. With LiveTimeModifier 2 and timeOffset 0.1, the tile
        /// placed at index 5 starts with 2.5 units of life, so later tiles outlast earlier ones and
        /// the path fades from its start.
        /// </summary>
        public float timeOffset = 0.1f;
        public float fadeOffset = 0.1f;
        /// <summary>
        /// Base lifetime of every tile before the per-index extra is added.
        /// </summary>
        public float LiveTimeModifier = 2.0f;
        /// <summary>
        /// Y value given to every path point after the first.
        /// </summary>
        public float HeightOffset = 0.1f;
        /// <summary>
        /// Random width spread: a tile's x scale is 0.5 plus up to this much, so 0.5 to 0.9 at the
        /// default.
        /// </summary>
        public float randscale = 0.4f;

        private List<Vector3> path = new List<Vector3>();

        private List<AetherTile> tiles = new List<AetherTile>();
        /// <summary>
        /// Index of the newest point in path; tiles take this as their order when they are placed.
        /// </summary>
        private int last;
        private bool stop;

        private Vector3 startVector;
        private Vector3 endVector;

        /// <summary>
        /// Invoked once from Update when every tile of the last Execute has faded.
        /// </summary>
        public System.Action CallBack;


        public void Execute() {

            path.Clear();
            tiles.Clear();
            last = 0;


            // Each end is nudged 0.2 toward the other and rounded to whole units. The nudge only
            // moves a coordinate that lies within 0.2 of a rounding boundary: a start x of 0.4
            // becomes 0.6 and rounds to 1 instead of 0.
            startVector = RoundVector(start.position + Vector3.Normalize(RoundVector(end.position - start.position)) * 0.2f);
            endVector = RoundVector(end.position + Vector3.Normalize(RoundVector(start.position - end.position)) * 0.2f) ;
            
            path.Add(startVector);
            // Hides all children first so every pooled tile is free for GetNextTile.
            ResetTiles();
            stop = false;

            // Each pass moves at most one unit per axis; the loop ends once the last point lies
            // within 0.99 of the end point on the x/z plane.
            while(!stop) {
                Vector3 toEnd = endVector - path[last];
                toEnd.y = 0;
                // Rounding the unit vector gives steps of -1, 0 or 1 per axis. A toEnd of (3,0,4)
                // normalises to (0.6,0,0.8) and becomes (1,0,1), while (5,0,1) becomes (1,0,0).
                Vector3 direction = RoundVector(Vector3.Normalize(toEnd));
                Vector3 newPath = path[last];
                newPath.y = HeightOffset;
                
                // About half the time the step goes x then z, about a quarter of the time z then
                // x, and otherwise one diagonal tile is placed. Each Calculate call skips an axis
                // whose direction is zero.
                if(UnityEngine.Random.value >= 0.499f) {
                    newPath = CalculateTileX(newPath, direction);
                    // The return value is not needed because the point has already been appended
                    // to path inside the call.
                    CalculateTileZ(newPath, direction);
                } else if(UnityEngine.Random.value >= 0.499f) {
                    newPath = CalculateTileZ(newPath, direction);
                    CalculateTileX(newPath, direction);
                } else {
                    // The step's length scales the tile along its forward axis: about 1.41 for a
                    // diagonal step and 1 for a straight one.
                    PlaceTile(newPath, direction, direction.magnitude);
                    newPath += direction;
                    path.Add(newPath);
                    last++;
                }
                
                Vector3 remaining = endVector - path[last];
                remaining.y = 0;
                if(remaining.magnitude < 0.99f) {
                    stop = true;
                    break;
                }
            }
            started = true;
            Dalvevio.Unity.Audio.SoundManager.PlaySound("Sound/Effects/Basic_Aether_0000", Dalvevio.Unity.AudioController.AudioChannel.ChannelType.AdaptiveSound);
        }
        
        /// <summary>
        /// Places one tile facing along x at the current point and appends the point moved one unit
        /// on x. Returns the point unchanged when there is no x component.
        /// </summary>
        private Vector3 CalculateTileX(Vector3 newPath, Vector3 dir) {
            if(dir.x == 0)
                return newPath;
            
            PlaceTile(newPath, VectorMaskX(dir));
            
            newPath.x = newPath.x + dir.x;
            path.Add(newPath);
            last++;
            
            return newPath;
        }
        
        private Vector3 CalculateTileZ(Vector3 newPath, Vector3 dir) {
            if(dir.z == 0)
                return newPath;
            
            PlaceTile(newPath, VectorMaskZ(dir));
            
            newPath.z = newPath.z + dir.z;
            path.Add(newPath);
            last++;
            
            return newPath;
        }
        
        /// <summary>
        /// Both overloads take the tile's lifetime and fade offset from last before it is
        /// incremented, so a tile's order matches the index of the point it starts from. When no
        /// hidden child is picked, the step is still added to path but no tile is shown for it.
        /// </summary>
        private void PlaceTile(Vector3 pos, Vector3 dir) {
            Transform tile = GetNextTile();
            if(tile == null) {
                Debug.LogWarning("[AetherPath] AetherPathEffect: no Objects left!");
                return;
            }
            tile.position = pos;
            tile.localScale = new Vector3( 0.5f + UnityEngine.Random.value * randscale, 1.0f , 1.0f );
            // Pointing forward along the step makes the z scale stretch the tile along the path.
            tile.forward = dir;
            tiles.Add(new AetherTile(tile.renderer, LiveTimeModifier + last * timeOffset, last * fadeOffset));
        }
        
        private void PlaceTile(Vector3 pos, Vector3 dir, float scale) {
            Transform tile = GetNextTile();
            if(tile == null) {
                Debug.LogWarning("AetherPathEffect: no Objects left!");
                return;
            }
            tile.position = pos;
            tile.localScale = new Vector3( 0.5f + UnityEngine.Random.value * randscale, 1.0f , scale );
            tile.forward = dir;
            tiles.Add(new AetherTile(tile.renderer, LiveTimeModifier + last*timeOffset, last*fadeOffset));
        }
        
        /// <summary>
        /// Walks the children in order. A hidden child is taken when a random draw reaches chance,
        /// which starts at 0.9 and drops by 0.05 for each child visited, so the first child is
        /// taken one time in ten and the nineteenth almost always. Returns null when no child is
        /// chosen, even if hidden ones exist.
        /// </summary>
        private Transform GetNextTile() {
            float chance = 0.9f;
            foreach(Transform t in transform) {
                if(!t.renderer.enabled && UnityEngine.Random.value >= chance) {
                    return t;
                }
                chance -= 0.05f;
            }
            return null;
        }
        
        private void ResetTiles() {
            foreach(Transform t in transform) {
                t.renderer.enabled = false;
            }
        }
        
        
        private Vector3 RoundVector(Vector3 vect) {
            vect.x = Mathf.Round(vect.x);
            vect.y = Mathf.Round(vect.y);
            vect.z = Mathf.Round(vect.z);
            
            return vect;
        }
        
        private Vector3 VectorMaskX(Vector3 vect) {
            vect.x = Mathf.Round(vect.x);
            vect.y = 0;
            vect.z = 0;
            
            return vect;
        }
        
        private Vector3 VectorMaskZ(Vector3 vect) {
            vect.x = 0;
            vect.y = 0;
            vect.z = Mathf.Round(vect.z);
            
            return vect;
        }
        
        /// <summary>
        /// Draws the computed path as a polyline in the editor, plus a final segment to the rounded
        /// end position.
        /// </summary>
        private void OnDrawGizmos() {
            Vector3 bevore = Vector3.zero;
            bool b = true;
            foreach(Vector3 vect in path) {
                if(!b)
                    Gizmos.DrawLine(bevore, vect);
                b = false;
                bevore = vect;
            }
            Gizmos.DrawLine(bevore, RoundVector(end.position));
        }
        
        /// <summary>
        /// A tile counts as finished once AetherTile.Update has switched its renderer off. At most
        /// one finished tile is removed per frame.
        /// </summary>
        void Update () {
            AetherTile remove = null;
            foreach(AetherTile tile in tiles) {
                if(tile.mRenderer.enabled ) 
                    tile.Update(Time.deltaTime*speed);
                else
                    remove = tile;
            }
            if(remove != null) {
                tiles.Remove(remove);
            }

            // started makes the callback fire once per Execute, including when no tile could be
            // placed.
            if (started && tiles.Count == 0)
            {
                started = false;
                if (CallBack != null) CallBack();
            }
        }
        
        /// <summary>
        /// Pairs a tile's renderer with its remaining life; creating one switches the renderer on.
        /// </summary>
        private class AetherTile {
            public Renderer mRenderer;
            private float offset;
            private float live = 1;

            public AetherTile(Renderer _renderer, float _live) {
                mRenderer = _renderer;
                mRenderer.enabled = true;
                live = _live;
            }

            public AetherTile(Renderer _renderer, float _live, float _offset) {
                mRenderer = _renderer;
                mRenderer.enabled = true;
                live = _live;
                offset = _offset;
            }
            /// <summary>
            /// Life counts down by the scaled frame time. Alpha stays at 1 while more than 1
            /// remains and then equals the remaining life, so the last unit is a linear fade before
            /// the renderer is switched off.
            /// </summary>
            public void Update(float deltaTime) {
                live -= deltaTime;
                if(live <= 0) {
                    mRenderer.enabled = false;
                } else if(live > 1) {
                    setAlpha(1);
                } else
                    setAlpha(live);
            }
            /// <summary>
            /// Writes the shader float _alpha. Accessing material gives this renderer its own
            /// material instance.
            /// </summary>
            private void setAlpha(float _value) {
                mRenderer.material.SetFloat ("_alpha", _value);
            }
        }

        private bool started;
    }
}
