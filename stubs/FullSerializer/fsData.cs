// Stand-in for FullSerializer's fsData: one node of parsed JSON (null, bool, 64-bit integer,
// double, string, list or dictionary), the form the serializer writes to and reads from.
using System;
using System.Collections.Generic;

namespace FullSerializer
{
    public enum fsDataType
    {
        Array,
        Object,
        Double,
        Int64,
        Boolean,
        String,
        Null
    }

    public sealed class fsData
    {
        private readonly object mValue;

        public fsData()
        {
            Type = fsDataType.Null;
        }

        public fsData(bool value) { mValue = value; Type = fsDataType.Boolean; }

        public fsData(double value) { mValue = value; Type = fsDataType.Double; }

        public fsData(long value) { mValue = value; Type = fsDataType.Int64; }

        public fsData(string value)
        {
            mValue = value;
            Type = value == null ? fsDataType.Null : fsDataType.String;
        }

        public fsData(List<fsData> list)
        {
            mValue = list ?? new List<fsData>();
            Type = fsDataType.Array;
        }

        public fsData(Dictionary<string, fsData> dictionary)
        {
            mValue = dictionary ?? new Dictionary<string, fsData>(StringComparer.Ordinal);
            Type = fsDataType.Object;
        }

        public fsDataType Type { get; private set; }

        public bool IsList { get { return Type == fsDataType.Array; } }

        /// <summary>
        /// These checks and the As… casts below are internal in this stub. FullSerializer's fsData
        /// makes IsNull, IsDictionary, AsDictionary, AsString, AsBool, AsInt64 and AsDouble public.
        /// </summary>
        internal bool IsNull { get { return Type == fsDataType.Null; } }
        internal bool IsDictionary { get { return Type == fsDataType.Object; } }

        public List<fsData> AsList { get { return Cast<List<fsData>>(fsDataType.Array); } }

        internal Dictionary<string, fsData> AsDictionary { get { return Cast<Dictionary<string, fsData>>(fsDataType.Object); } }
        internal string AsString { get { return Cast<string>(fsDataType.String); } }
        internal bool AsBool { get { return Cast<bool>(fsDataType.Boolean); } }
        internal long AsInt64 { get { return Cast<long>(fsDataType.Int64); } }
        internal double AsDouble { get { return Cast<double>(fsDataType.Double); } }

        /// <summary>
        /// The node's plain value (null, bool, long, double or string) for scalar nodes.
        /// </summary>
        internal object ScalarValue { get { return IsList || IsDictionary ? null : mValue; } }

        private T Cast<T>(fsDataType expected)
        {
            if (Type != expected)
            {
                throw new InvalidCastException(string.Format("fsData holds {0}, not {1}", Type, expected));
            }
            return (T)mValue;
        }

        public override string ToString()
        {
            return fsJsonPrinter.CompressedJson(this);
        }
    }
}
