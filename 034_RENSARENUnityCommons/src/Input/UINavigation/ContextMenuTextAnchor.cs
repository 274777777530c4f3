/*
 * Snaps this RectTransform's pivot to one of eight presets keyed by angle in 45-degree steps,
 * choosing the preset nearest the object's local z rotation. It runs once in Start and can be run
 * again from the inspector menu.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using UnityEngine;
using Object = System.Object;

namespace RENSAREN.UnityCommons.Input.UINavigation
{
    public class ContextMenuTextAnchor : MonoBehaviour
    {
        private Dictionary<int, Vector2> mPivotLookup = new Dictionary<int, Vector2>
        {
            {0, new Vector2(0.5f, 0)},
            {45, new Vector2(0f, 0)},
            {90, new Vector2(0f, 0.5f)},
            {135, new Vector2(0f, 1f)},
            {180, new Vector2(0.5f, 1f)},
            {225, new Vector2(1f, 1f)},
            {270, new Vector2(1f, 0.5f)},
            {315, new Vector2(1f, 0f)}
        };

        private void Start()
        {
            Execute();
        }

        [UnityEngine.ContextMenu("Execute")]
        public void Execute()
        {
            RectTransform rect_transform = GetComponent<RectTransform>();
            int z_rotation = Mathf.RoundToInt(rect_transform.localRotation.eulerAngles.z);
            int angle_dif = Int32.MaxValue;
            Vector2 desired_pivot = Vector2.zero;
            foreach (KeyValuePair<int, Vector2> kvp in mPivotLookup)
            {
                int new_dif = Mathf.Abs(kvp.Key - z_rotation);
                // Distances wrap around the circle. A rotation of 350 is 10 from 0 and 35 from
                // 315, so the pivot becomes (0.5, 0). On a tie the first entry enumerated is kept,
                // because the comparison is strict.
                new_dif = Mathf.Min(new_dif, 360 - new_dif);
                if (angle_dif > new_dif)
                {
                    angle_dif = new_dif;
                    desired_pivot = kvp.Value;
                }
            }

            rect_transform.pivot = desired_pivot;
        }
    }
}
