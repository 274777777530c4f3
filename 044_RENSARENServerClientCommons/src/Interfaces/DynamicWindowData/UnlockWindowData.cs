/*
 * Holds the data for an unlock window and exposes it to JSON serialization through a member map of
 * its stored properties. The title color is kept as three floats, X, Y and Z, and TitleColor
 * converts between them and a Vector3D on each read or write. IsVector3DZero checks whether that
 * color is effectively zero.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility;
using RENSAREN.Core.Compatibility.Math;
using Dalvevio.Core.Compatibility.Serialization;
using Dalvevio.GameLogic.Framework;
using JsonFx.Json;
using RENSAREN.Core.Compability.Math;

namespace RENSAREN.ServerClientCommons.Interfaces.DynamicWindowData
{
    public class UnlockWindowData : IIdentifiable, IJsonSerializableObject
    {
        #region Implementation of IJsonSerializableObject

        /// <summary>
        /// Properties are listed by name as strings, so renaming a property means renaming it here
        /// too. TitleColor and IsVector3DZero are left out because both derive from X, Y and Z.
        /// </summary>
        public IDictionary<string, SerializableMember> GetMemberMap()
        {
            return
                new MemberMapBuilder<UnlockWindowData>(this)
                    .Property("Id")
                    .Property("Title")
                    .Property("X")
                    .Property("Y")
                    .Property("Z")
                    .Property("Image")
                    .Property("Text")
                    .Property("UnlockText")
                    .Property("TriggerCallback")
                    .Build();
        }

        #endregion Implementation of IJsonSerializableObject

        #region IDynamicWindowData Members

        public ulong Id { get; set; }

        public string Title { get; set; }

        /// <summary>
        /// Gets or sets the title color.
        /// The color is stored and serialized through the X, Y and Z values.
        /// </summary>
        /// <value>The title color.</value>
        public Vector3D TitleColor
        {
            get
            {
                // A new vector is built on each read from the three stored floats; assign
                // TitleColor as a whole to change the stored components.
                return new Vector3D(X, Y, Z);
            }
            set
            {
                X = value.X;
                Y = value.Y;
                Z = value.Z;
            }
        }

        public bool IsVector3DZero
        {
            get
            {
                // Each component is compared against an epsilon rather than tested with ==, so
                // tiny float residues still count as zero.
                return Math.Abs(X - 0) < FloatingPoint.IosCompatibleEpsilon && Math.Abs(Y - 0) < FloatingPoint.IosCompatibleEpsilon && Math.Abs(Z - 0) < FloatingPoint.IosCompatibleEpsilon;
            }
        }

        public float X { get; set; }

        public float Y { get; set; }

        public float Z { get; set; }

        public string Image { get; set; }

        public string Text { get; set; }

        /// <summary>
        /// Gets or sets the unlock text.
        /// </summary>
        /// <value>The unlock text.</value>
        public string UnlockText { get; set; }

        /// <summary>
        /// Gets or sets the trigger callback.
        /// </summary>
        /// <value>The trigger callback.</value>
        public int TriggerCallback { get; set; }

        #endregion IDynamicWindowData Members
    }
}
