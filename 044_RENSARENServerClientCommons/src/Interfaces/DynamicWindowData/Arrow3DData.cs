/*
 * Holds an identified 3D point as three floats that are serialized one by one, with Position
 * offering a Vector3D view over them.
 */
using System.Collections.Generic;
using RENSAREN.Core.Compatibility.Math;
using Dalvevio.Core.Compatibility.Serialization;
using Dalvevio.GameLogic.Framework;
using RENSAREN.Core.Compability.Math;
using JsonFx.Json;

namespace RENSAREN.ServerClientCommons.Interfaces.DynamicWindowData
{
    public class Arrow3DData: IIdentifiable, IJsonSerializableObject
    {
        public ulong Id { get; set; }

        public Vector3D Position
        {
            // Builds a fresh Vector3D on every read, so changing the returned value does not touch
            // X, Y or Z; assign Position to update them.
            get { return new Vector3D(X,Y,Z); }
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
                // Each axis is compared to zero within FloatingPoint.IosCompatibleEpsilon rather
                // than with ==, so tiny rounding residues still count as zero.
                return System.Math.Abs(this.X - 0.0f) < FloatingPoint.IosCompatibleEpsilon &&
                       System.Math.Abs(this.Y - 0.0f) < FloatingPoint.IosCompatibleEpsilon &&
                       System.Math.Abs(this.Z - 0.0f) < FloatingPoint.IosCompatibleEpsilon;
            }
        }

        public float X { get; set; }
        public float Y { get; set; }
        public float Z { get; set; }

        public IDictionary<string, SerializableMember> GetMemberMap()
        {
            // Only Id, X, Y and Z are listed, so the derived Position and IsVector3DZero stay out
            // of the map. The names are plain strings and do not follow a property rename.
            return new MemberMapBuilder<Arrow3DData>(this)
                .Property("Id")
                .Property("X")
                .Property("Y")
                .Property("Z")
                .Build();
        }
    }
}
