/*
 * Builds a radial menu under this object from one button prefab: a center button plus up to
 * TotalSegmentCount ring buttons on a circle of Radius. The ring buttons are spaced 360 /
 * TotalSegmentCount degrees apart and run clockwise from StartAngle. CreateContextMenu runs on
 * demand, for example from the component's inspector menu, and first destroys the buttons it made
 * before. Optionally each button's RectTransform size is derived from the chord between the first
 * two buttons. LineIntersection finds where a line from the center crosses that chord.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RENSAREN.UnityCommons.Input.UINavigation
{
    public class ContextMenu : MonoBehaviour
    {
        /// <summary>
        /// Ring buttons in creation order, with index 0 at StartAngle. Only CreateContextMenu fills
        /// this list.
        /// </summary>
        private readonly List<GameObject> mButtons = new List<GameObject>();

        public GameObject ButtonPrefab;

        public bool CenterButtonVisible;

        public GameObject CenterButton { get; private set; }

        public bool PreserveButtonContentRotation = true;

        public float Radius = 5f;

        public bool AutoButtonSizeXAdjustment;

        public bool AutoButtonSizeYAdjustment;

        public int TotalSegmentCount = 8;

        public int UsedSegmentCount = 8;

        [Range(0, 360)]
        public float StartAngle;

        private void Start()
        {
        }

        public GameObject GetContextButton(int index)
        {
            // Valid indices run from 0 to the number of ring buttons built by the last
            // CreateContextMenu, minus one. Before any build, every index throws.
            if (index < 0 || index >= mButtons.Count)
            {
                throw new ArgumentOutOfRangeException("Index is out of Range.");
            }

            return mButtons[index];
        }

        [UnityEngine.ContextMenu("Create ContextMenu")]
        public void CreateContextMenu()
        {
            foreach (GameObject button in mButtons)
            {
                // DestroyImmediate lets the rebuild also run in the editor outside play mode,
                // where Destroy cannot be called.
                DestroyImmediate(button);
            }

            mButtons.Clear();
            if (CenterButton != null)
            {
                DestroyImmediate(CenterButton);
            }

            CenterButton = Instantiate(ButtonPrefab, transform);
            CenterButton.transform.localPosition = Vector3.zero;
            if (!CenterButtonVisible)
            {
                CenterButton.SetActive(false);
            }

            // The clamp is written back to the field, so an inspector value above
            // TotalSegmentCount is lowered for good.
            UsedSegmentCount = Mathf.Min(UsedSegmentCount, TotalSegmentCount);
            float button_angle = 360f / TotalSegmentCount;
            for (int i = 0; i < UsedSegmentCount; i++)
            {
                var button = Instantiate(ButtonPrefab, transform);
                button.transform.localPosition = Vector3.zero;
                // Ring buttons are left inactive; activating them is up to other code.
                button.gameObject.SetActive(false);
                mButtons.Add(button);
                // Rotating by the position angle minus 90 turns each button's local up axis away
                // from the center. With StartAngle 90 and 8 segments (45 degrees each), button 0
                // sits at the top with rotation 0. Button 1 sits at 45 degrees, to the upper
                // right, with rotation -45.
                float angle = StartAngle - 90f - (i * button_angle);
                button.transform.Rotate(Vector3.forward, angle);

                float angle_in_rad = (StartAngle - (i * button_angle)) * Mathf.Deg2Rad;
                float x = Mathf.Cos(angle_in_rad);
                float y = Mathf.Sin(angle_in_rad);

                button.transform.localPosition = new Vector3(Radius * x, Radius * y, 0);
                if (PreserveButtonContentRotation)
                    foreach (Transform button_child in button.transform)
                    {
                        // Turning the children back by the same angle cancels the button's
                        // rotation, so labels and icons keep the menu's upright orientation.
                        button_child.Rotate(Vector3.forward, -angle);
                    }
            }

            if (AutoButtonSizeXAdjustment || AutoButtonSizeYAdjustment)
            {
                // Needs at least three ring buttons; with fewer, the sizes are left as they are.
                if (mButtons.Count > 2)
                {
                    Vector3 button0_pos = mButtons[0].transform.localPosition;
                    Vector3 button1_pos = mButtons[1].transform.localPosition;
                    Vector3 dir_vector = (button1_pos - button0_pos).normalized;
                    // Perpendicular to the chord from button 0 to button 1. With clockwise
                    // placement it points from the center toward that chord, so the segment of
                    // length Radius from the center meets the chord at its midpoint.
                    Vector3 to_btn_vector = new Vector3(-dir_vector.y, dir_vector.x, 0);
                    Vector3 cb_local_position = CenterButton.transform.localPosition;
                    Vector3 tan_1_2_end_vector = cb_local_position + (to_btn_vector * Radius);
                    Vector2 intersection_point = Vector2.zero;
                    bool intersected = LineIntersection(button0_pos, button1_pos, cb_local_position, tan_1_2_end_vector, ref intersection_point);
                    if (intersected)
                    {
                        float half_button_angle_in_radian = (button_angle / 2f) * Mathf.Deg2Rad;
                        float dist_complementatry_to_tan_1_2 = Vector3.Distance(intersection_point, cb_local_position);

                        // The distance found is center to chord, which is Radius times the cosine
                        // of half a step. With Radius 5 and 8 segments that distance is about
                        // 4.62. The height becomes 5 - 0.924 * 4.62, about 0.73, and the width
                        // becomes 0.383 * 4.62 * 2.5, about 4.42.
                        float adjusted_button_len = Radius - Mathf.Abs(Mathf.Cos(half_button_angle_in_radian) * dist_complementatry_to_tan_1_2);
                        float adjusted_button_loc = Mathf.Abs(Mathf.Sin(half_button_angle_in_radian) * dist_complementatry_to_tan_1_2) * 2.5f;

                        foreach (GameObject button in mButtons)
                        {
                            RectTransform rect_transform = button.GetComponent<RectTransform>();
                            // An axis that is not auto-adjusted keeps each button's own current
                            // sizeDelta value.
                            if (!AutoButtonSizeXAdjustment) { adjusted_button_loc = rect_transform.sizeDelta.x; }
                            if (!AutoButtonSizeYAdjustment) { adjusted_button_len = rect_transform.sizeDelta.y; }
                            rect_transform.sizeDelta = new Vector2(adjusted_button_loc, adjusted_button_len);
                        }
                    }
                }
            }
        }

        private void Update()
        {
        }

        /// <summary>
        /// Tests whether segment p1-p2 meets segment p3-p4, with endpoints included. It first
        /// compares the x and y extents of both segments for a quick rejection. It then checks that
        /// both parameter numerators lie between 0 and the shared denominator, with the comparison
        /// direction set by the denominator's sign. Parallel or collinear segments, where the
        /// denominator is 0, return false. On success, intersection is p1 plus the p1-p2 direction
        /// scaled by numerator over denominator; on failure it is left unchanged.
        /// </summary>
        public static bool LineIntersection(Vector2 p1, Vector2 p2, Vector2 p3, Vector2 p4, ref Vector2 intersection)
        {
            float p1_p2_x_diff = p2.x - p1.x;
            float p3_p4_x_diff = p3.x - p4.x;
            float p1_p2_x_low;
            float p1_p2_x_high;
            if (p1_p2_x_diff < 0)
            {
                p1_p2_x_low = p2.x;
                p1_p2_x_high = p1.x;
            }
            else
            {
                p1_p2_x_high = p2.x;
                p1_p2_x_low = p1.x;
            }

            if (p3_p4_x_diff > 0)
            {
                if (p1_p2_x_high < p4.x || p3.x < p1_p2_x_low)
                {
                    return false;
                }
            }
            else
            {
                if (p1_p2_x_high < p3.x || p4.x < p1_p2_x_low)
                {
                    return false;
                }
            }

            float p1_p2_y_diff = p2.y - p1.y;
            float p3_p4_y_diff = p3.y - p4.y;
            float p1_p2_y_low;
            float p1_p2_y_high;
            if (p1_p2_y_diff < 0)
            {
                p1_p2_y_low = p2.y;
                p1_p2_y_high = p1.y;
            }
            else
            {
                p1_p2_y_high = p2.y;
                p1_p2_y_low = p1.y;
            }

            if (p3_p4_y_diff > 0)
            {
                if (p1_p2_y_high < p4.y || p3.y < p1_p2_y_low)
                {
                    return false;
                }
            }
            else
            {
                if (p1_p2_y_high < p3.y || p4.y < p1_p2_y_low)
                {
                    return false;
                }
            }

            float p1_p3_x = p1.x - p3.x;
            float p1_p3_y = p1.y - p3.y;
            float s_d_n_x = p3_p4_y_diff * p1_p3_x - p3_p4_x_diff * p1_p3_y;
            float s_d_d = p1_p2_y_diff * p3_p4_x_diff - p1_p2_x_diff * p3_p4_y_diff;
            if (s_d_d > 0)
            {
                if (s_d_n_x < 0 || s_d_n_x > s_d_d)
                {
                    return false;
                }
            }
            else
            {
                if (s_d_n_x > 0 || s_d_n_x < s_d_d)
                {
                    return false;
                }
            }

            float t_d_n = p1_p2_x_diff * p1_p3_y - p1_p2_y_diff * p1_p3_x;
            if (s_d_d > 0)
            {
                if (t_d_n < 0 || t_d_n > s_d_d)
                {
                    return false;
                }
            }
            else
            {
                if (t_d_n > 0 || t_d_n < s_d_d)
                {
                    return false;
                }
            }

            if (s_d_d == 0)
            {
                // Collinear Lines
                return false;
            }

            float t = s_d_n_x * p1_p2_x_diff;
            intersection.x = p1.x + (t / s_d_d);
            t = s_d_n_x * p1_p2_y_diff;
            intersection.y = p1.y + (t / s_d_d);
            return true;
        }
    }
}
