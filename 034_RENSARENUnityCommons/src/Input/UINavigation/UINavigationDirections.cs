/*
 * Defines compass directions as angles in degrees counterclockwise from east with matching
 * vectors, plus four- and eight-way lists of them. AUINavigation snaps an input angle between 0
 * and 360 to the entry with the nearest Angle and uses its Direction.
 */
using System.Collections.Generic;
using UnityEngine;

namespace RENSAREN.UnityCommons.Input.UINavigation
{
    /// <summary>
    /// See <see cref="NavigationDirectionSegmentation"/> for an explanation.
    /// </summary>
    public static class UINavigationDirections
    {
        /// <summary>
        /// Half of each sector: 90-degree spacing for four directions, 45-degree spacing for eight.
        /// </summary>
        public const float QUATER_ANGLE_SEGMENTATION = 45;
        public const float EIGHT_ANGLE_SEGMENTATION = 22.5f;

        public static NavigationDirection East = new NavigationDirection
        {
            Angle = 0,
            Direction = Vector2.right,
            DebugColor = Color.red,
            Name = "East"
        };

        /// <summary>
        /// Diagonal vectors are about 0.99 long, not unit length; AUINavigation normalizes the
        /// snapped direction.
        /// </summary>
        public static NavigationDirection NorthEast = new NavigationDirection
        {
            Angle = 45,
            Direction = new Vector2(0.7f, 0.7f),
            DebugColor = Color.red,
            Name = "NorthEast"
        };

        public static NavigationDirection North = new NavigationDirection
        {
            Angle = 90,
            Direction = Vector2.up,
            DebugColor = Color.red,
            Name = "North"
        };

        public static NavigationDirection NorthWest = new NavigationDirection
        {
            Angle = 135,
            Direction = new Vector2(-0.7f, 0.7f),
            DebugColor = Color.red,
            Name = "NorthWest"
        };

        public static NavigationDirection West = new NavigationDirection
        {
            Angle = 180,
            Direction = Vector2.left,
            DebugColor = Color.red,
            Name = "West"
        };

        public static NavigationDirection SouthWest = new NavigationDirection
        {
            Angle = 225,
            Direction = new Vector2(-0.7f, -0.7f),
            DebugColor = Color.red,
            Name = "SouthWest"
        };

        public static NavigationDirection South = new NavigationDirection
        {
            Angle = 270,
            Direction = Vector2.down,
            DebugColor = Color.red,
            Name = "South"
        };

        public static NavigationDirection SouthEast = new NavigationDirection
        {
            Angle = 315,
            Direction = new Vector2(0.7f, -0.7f),
            DebugColor = Color.blue,
            Name = "SouthEast"
        };

        /// <summary>
        /// A second east at 360 lets angles near the top wrap: 350 is 10 from this entry but 350
        /// from East and 35 from SouthEast.
        /// </summary>
        public static NavigationDirection EastWrapAround = new NavigationDirection
        {
            Angle = 360,
            Direction = Vector2.right,
            DebugColor = Color.red,
            Name = "East"
        };

        /// <summary>
        /// Ties keep the earlier entry because only a strictly smaller distance replaces it: 45
        /// degrees is 45 from both East and North, and East wins.
        /// </summary>
        public static List<NavigationDirection> QuaterSegmentation = new List<NavigationDirection>()
        {
            East, EastWrapAround, North, West, South
        };

        /// <summary>
        /// Order is not by angle, so ties favor list position: 22.5 goes to East over NorthEast,
        /// and 67.5 to North over NorthEast.
        /// </summary>
        public static List<NavigationDirection> EigthSegmentation = new List<NavigationDirection>()
        {
            East, EastWrapAround, North, West, South, SouthEast, SouthWest, NorthEast, NorthWest
        };
    }
}
