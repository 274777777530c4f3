/*
 * Holds an RGBA colour as four floats, normally from 0 to 1, with byte views of each channel that
 * are written as XML attributes. The JSON member map lists only the float channels, and the byte
 * views read and write those same floats, so both forms share one state.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using JsonFx.Json;
using Dalvevio.Core.Compatibility.Serialization;

namespace RENSAREN.ServerClientCommons.Interfaces.VisualGameworld
{
    public class Color : IJsonSerializableObject
    {
        private float m_R;
        private float m_G;
        private float m_B;
        private float m_A;

        public float R
        {
            get { return m_R; }
            set { m_R = value; }
        }

        public float G
        {
            get { return m_G; }
            set { m_G = value; }
        }

        public float B
        {
            get { return m_B; }
            set { m_B = value; }
        }

        public float A
        {
            get { return m_A; }
            set { m_A = value; }
        }

        [XmlAttribute("r")]
        public byte RDecimal
        {
            // Multiplies by 255 and truncates, so 0.5 gives 127 and 1 gives 255. Reading 127 back
            // yields about 0.498, so a float that is not a multiple of 1/255 does not survive a
            // round trip exactly.
            get { return (byte)(R * 255.0f); }
            set { R = (value / 255.0f); }
        }

        [XmlAttribute("g")]
        public byte GDecimal
        {
            get { return (byte)(G * 255.0f); }
            set { G = (value / 255.0f); }
        }

        [XmlAttribute("b")]
        public byte BDecimal
        {
            get { return (byte)(B * 255.0f); }
            set { B = (value / 255.0f); }
        }

        [XmlAttribute("a")]
        public byte ADecimal
        {
            get { return (byte)(A * 255.0f); }
            set { A = (value / 255.0f); }
        }

        public Color()
        {
            // Alpha defaults to fully opaque, and both channel constructors chain here, so they
            // set only R, G and B.
            A = 1;
        }

        public Color(float r, float g, float b) : this()
        {
            R = r;
            G = g;
            B = b;
        }

        /// <summary>
        /// Integer literals pick the float overload, because int converts implicitly to float but
        /// not to byte, so new Color(255, 0, 0) sets R to 255 rather than 1.
        /// </summary>
        public Color(byte r, byte g, byte b) : this()
        {
            R = r / 255.0f;
            G = g / 255.0f;
            B = b / 255.0f;
        }

        public IDictionary<string, SerializableMember> GetMemberMap()
        {
            return new Dictionary<string, SerializableMember>()
                       {
                           {"R", new SerializableMember(this, "R")},
                           {"G", new SerializableMember(this, "G")},
                           {"B", new SerializableMember(this, "B")},
                           {"A", new SerializableMember(this, "A")}
                       };
        }
    }
}
