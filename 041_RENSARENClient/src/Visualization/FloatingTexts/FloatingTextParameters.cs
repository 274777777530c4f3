/*
 * Value bundle describing one floating text: its text and style, an optional world position, an
 * optional visual entity to attach to, and a callback to run when done. It implements value
 * equality, so instances can be compared and used as keys.
 */
using System;
using RENSAREN.Client.Visualization.Agents;
using UnityEngine;

namespace RENSAREN.Client.Visualization.FloatingTexts
{
    public struct FloatingTextParameters : IEquatable<FloatingTextParameters>
    {
        public readonly string Text;
        public readonly string Style;
        public readonly Vector3? Position;
        public readonly IVisualEntity TargetEntity;
        public readonly Action Callback;

        public FloatingTextParameters(string text, string style, Action callback, IVisualEntity targetEntity = null, Vector3? position = null)
        {
            Text = text;
            Style = style;
            TargetEntity = targetEntity;
            Callback = callback;
            Position = position;
        }

        public bool Equals(FloatingTextParameters other)
        {
            // Equality compares the text, the style, the target entity by reference and the
            // position. The callback is not part of the comparison.
            return string.Equals(Text, other.Text) && TargetEntity == other.TargetEntity && string.Equals(Style, other.Style) && Position == other.Position;
        }

        public override bool Equals(object obj)
        {
            return obj is FloatingTextParameters && Equals((FloatingTextParameters) obj);
        }

        public override int GetHashCode()
        {
            unchecked {
                // The hash combines the fields with a multiply-by-397-then-XOR scheme inside
                // unchecked, so overflow wraps instead of throwing. Null strings and null
                // references contribute 0, and a Position without a value hashes to 0 through
                // Nullable.
                var hashCode = Text != null ? Text.GetHashCode() : 0;
                hashCode = (hashCode*397) ^ (Style != null ? Style.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ Position.GetHashCode();
                hashCode = (hashCode*397) ^ (TargetEntity != null ? TargetEntity.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (Callback != null ? Callback.GetHashCode() : 0);
                return hashCode;
            }
        }

        public override string ToString()
        {
            return $"{nameof(FloatingTextParameters)}(text: '{Text}', targetEntity: {TargetEntity}, targetPosition: {Position})";
        }
    }
}
