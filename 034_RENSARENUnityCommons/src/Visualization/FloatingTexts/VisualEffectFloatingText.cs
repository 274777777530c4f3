using System;
using Dalvevio.Core.Compatibility.AoT;
using RENSAREN.Core.Compatibility;
using RENSAREN.UnityCommons.Animation;
using UnityEngine;

namespace RENSAREN.UnityCommons.Visualization.FloatingTexts
{
    /// <summary>
    /// Visual Effects follow a target and are rendered above the target for a short time.
    /// </summary>
    public struct VisualEffectFloatingText
    {
        /// <summary>
        /// The text to be displayed
        /// </summary>
        public readonly string Text;

        /// <summary>
        /// The style for the text
        /// </summary>
        public readonly string Style;

        /// <summary>
        /// The positon to place the text at
        /// </summary>
        public readonly Vector3? Position;

        /// <summary>
        /// The entity to target. If <see cref="Position"/> is null, the floating text will be placed above the target.
        /// </summary>
        public readonly IUnityEntityController TargetEntity;

        /// <summary>
        /// A callback that will be raised by the controller after the text was successfully shown.
        /// </summary>
        public readonly Action Callback;

        /// <summary>
        /// Creates a new <see cref="VisualEffectFloatingText"/>.
        /// </summary>
        /// <param name="text"></param>
        /// <param name="style"></param>
        /// <param name="callback"></param>
        /// <param name="targetEntity"></param>
        /// <param name="position"></param>
        public VisualEffectFloatingText(string text, string style, Action callback, IUnityEntityController targetEntity = null, Vector3? position = null)
        {
            Text = text;
            Style = style;
            TargetEntity = targetEntity;
            Callback = callback;
            Position = position;
        }

        /// <inheritdoc />
        public bool Equals(VisualEffectFloatingText other)
        {
            // Callback is left out of equality, so two texts that differ only in their callback
            // compare equal.
            return Text == other.Text && TargetEntity == other.TargetEntity && Style == other.Style && Position == other.Position;
        }

        /// <inheritdoc />
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }
            return obj is VisualEffectFloatingText && Equals((VisualEffectFloatingText) obj);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            unchecked
            {
                // Unlike Equals, the hash includes Callback, so equal values with different
                // callbacks can hash differently; keep the two consistent before using this type
                // as a dictionary key.
                int hashCode = Text != null ? Text.GetHashCode() : 0;
                hashCode = (hashCode * 397) ^ (Style != null ? Style.GetHashCode() : 0);
                // Nullable<Vector3>.GetHashCode yields 0 when Position is null, so an unplaced
                // text hashes without a null check.
                hashCode = (hashCode * 397) ^ Position.GetHashCode();
                hashCode = (hashCode * 397) ^ (TargetEntity != null ? TargetEntity.GetHashCode() : 0);
                return (hashCode * 397) ^ (Callback != null ? Callback.GetHashCode() : 0);
            }
        }

        /// <inheritdoc />
        public override string ToString()
        {
            // Style and Callback are not printed.
            return $"{nameof(VisualEffectFloatingText)}(text: '{Text}', targetEntity: {TargetEntity}, targetPosition: {Position})";
        }
    }
}
