/*
 * Represents named Unity layers as reusable values. Each static instance wraps one layer name, and
 * the | operator merges name lists into a combined Layer. Names are resolved to indices through
 * LayerMask only when an index or a mask is requested.
 */
using System.Linq;
using Dalvevio.Core.Compatibility.AoT;
using UnityEngine;

namespace RENSAREN.UnityCommons.Visualization.Utilities
{
    public class Layer
    {
        private readonly string[] mNames;

        public static readonly Layer CameraPlane = new Layer("Camera Plane");
        public static readonly Layer GridCollider = new Layer("Grid Collider");
        public static readonly Layer NGUI = new Layer("NGUI");
        public static readonly Layer UI = new Layer("UI");
        public static readonly Layer Pickable = new Layer("Pickable");
        public static readonly Layer PickableSpecial= new Layer("PickableSpecial");
        public static readonly Layer Default = new Layer("Default");
        public static readonly Layer CharacterShadows = new Layer("CharacterShadows");
        public static readonly Layer Outline = new Layer("Outline");
        public static readonly Layer Weapons = new Layer("Weapons");
        public static readonly Layer FogOfWar = new Layer("FowVisible");
        public static readonly Layer CharacterBuilding = new Layer("CharacterBuilding");
        public static readonly Layer FloorTiles = new Layer("FloorTiles");
        public static readonly Layer CollisionOnly = new Layer("CollisionOnly");
        public static readonly Layer ActionRender = new Layer("ActionRender");

        private Layer(params string[] names)
        {
            mNames = names;
        }

        /// <summary>
        /// Uses only the first name, so for a combined layer this is the first layer of the left
        /// operand.
        /// </summary>
        public int FirstLayerIndex
        {
            get
            {
                return LayerMask.NameToLayer(FirstLayerName);
            }
        }

        public string FirstLayerName
        {
            get
            {
                return mNames.First();
            }
        }


        /// <summary>
        /// Union keeps first-seen order and drops duplicate names, so Pickable | Default | Pickable
        /// holds Pickable and then Default.
        /// </summary>
        public static Layer operator |(Layer layer1, Layer layer2)
        {
            return new Layer(layer1.mNames.Union(layer2.mNames,new AotCompatibleComparer<string>()).ToArray());
        }

        /// <summary>
        /// Sets one bit for each name at its layer index; layers at indices 8 and 9 give a mask of
        /// 256 + 512 = 768.
        /// </summary>
        public int GetMask()
        {
            int mask = 0;
            for (int i = 0; i < mNames.Length; i++)
            {
                mask |= 1 << LayerMask.NameToLayer(mNames[i]);
            }
            return mask;
        }
    }
}
