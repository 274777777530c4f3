/*
 * Bundles a match configuration string with three communication channel objects into one value
 * type that supports equality, hashing and text output. The constructor accepts event interfaces
 * and stores the concrete objects they return, so later comparisons work on those concrete
 * references. Equality treats the string by value and each channel by reference identity, and
 * GetHashCode and ToString follow the same four fields.
 */
using System;

namespace PrilaVik.Generated.Intern.Client
{
    public struct __MissionInfo
    {
        public String MatchConfiguration;
        /// <summary>
        /// Each channel field holds the concrete object unwrapped from the interface given to the
        /// constructor, or null when that interface was null.
        /// </summary>
        public __GameworldCommunicationObject GameworldChannel;
        public __MissionInstanceCommunicationObject MissionInstanceChannel;
        public __MissionCommandCommunicationObject MissionCommandChannel;
        
        public __MissionInfo(String MatchConfiguration__, __IGameworldCommunicationObjectAPEvents GameworldChannel__, __IMissionInstanceCommunicationObjectAPEvents MissionInstanceChannel__, __IMissionCommandCommunicationObjectAPEvents MissionCommandChannel__)
        {
            MatchConfiguration = MatchConfiguration__;

            __GameworldCommunicationObject __GameworldChannel__ = null;
            // A null interface leaves the field null instead of calling through it; the cast
            // throws InvalidCastException if the getter returns an object of another type.
            if(GameworldChannel__ != null)
                __GameworldChannel__ = (__GameworldCommunicationObject)GameworldChannel__.getGameworldCommunicationObjectObject();
            GameworldChannel = __GameworldChannel__;

            __MissionInstanceCommunicationObject __MissionInstanceChannel__ = null;
            if(MissionInstanceChannel__ != null)
                __MissionInstanceChannel__ = (__MissionInstanceCommunicationObject)MissionInstanceChannel__.getMissionInstanceCommunicationObjectObject();
            MissionInstanceChannel = __MissionInstanceChannel__;

            __MissionCommandCommunicationObject __MissionCommandChannel__ = null;
            if(MissionCommandChannel__ != null)
                __MissionCommandChannel__ = (__MissionCommandCommunicationObject)MissionCommandChannel__.getMissionCommandCommunicationObjectObject();
            MissionCommandChannel = __MissionCommandChannel__;

        }

        public static bool operator ==(__MissionInfo a, __MissionInfo b)
        {
            if (Object.ReferenceEquals(a, b))
                return true;

            if (((Object)a == null) || ((Object)b == null))
                return false;

            // Casting the channels to Object forces reference comparison, so two values are equal
            // only when they share the very same channel instances, while the configuration
            // strings compare by content.
            return a.MatchConfiguration == b.MatchConfiguration && (Object)a.GameworldChannel == (Object)b.GameworldChannel && (Object)a.MissionInstanceChannel == (Object)b.MissionInstanceChannel && (Object)a.MissionCommandChannel == (Object)b.MissionCommandChannel;
        }

        public override bool Equals(object obj)
        {
            if (Object.ReferenceEquals(null, obj))
                return false;

            // Only a boxed __MissionInfo can match; null or any other type yields false.
            if (obj.GetType() != typeof(__MissionInfo))
                return false;

            __MissionInfo a = this;
            __MissionInfo b = (__MissionInfo)obj;

            if (Object.ReferenceEquals(a, b))
                return true;

            if (((Object)a == null) || ((Object)b == null))
                return false;

            return a.MatchConfiguration == b.MatchConfiguration && (Object)a.GameworldChannel == (Object)b.GameworldChannel && (Object)a.MissionInstanceChannel == (Object)b.MissionInstanceChannel && (Object)a.MissionCommandChannel == (Object)b.MissionCommandChannel;
        }

        public override int GetHashCode()
        {
            // Missing channels add 0, so values that compare equal give equal sums;
            // MatchConfiguration must be non-null here because its GetHashCode is called directly.
            return
                MatchConfiguration.GetHashCode()
                + (GameworldChannel != null ? GameworldChannel.GetHashCode() : 0)
                + (MissionInstanceChannel != null ? MissionInstanceChannel.GetHashCode() : 0)
                + (MissionCommandChannel != null ? MissionCommandChannel.GetHashCode() : 0)
            ;
        }

        public static bool operator !=(__MissionInfo a, __MissionInfo b)
        {
            return !(a == b);
        }

        public override String ToString()
        {
            // Builds four bracketed segments with empty brackets for null channels, e.g.
            // configuration "A" and no channels gives "[A][][][]".
            return "[" + MatchConfiguration.ToString() + "][" + (GameworldChannel != null ? GameworldChannel.ToString() : "") + "][" + (MissionInstanceChannel != null ? MissionInstanceChannel.ToString() : "") + "][" + (MissionCommandChannel != null ? MissionCommandChannel.ToString() : "") + "]";
        }


    }
}
