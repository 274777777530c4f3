/*
 * Summary data about one savegame. Members tagged ProtoMember are written by protobuf-net under
 * fixed numbers, and members marked fsIgnore are skipped by FullSerializer. CompareTo orders
 * briefs by save time, newest first.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using FullSerializer;
using ProtoBuf;

namespace RENSAREN.Client.Savegames
{
    [ProtoContract]
    public class SavegameBrief : IComparable<SavegameBrief>
    {
        /// <summary>
        /// Initialised so that MercenaryIds and Partners are non-null before any deserializer runs;
        /// the setters let a serializer replace the lists.
        /// </summary>
        private List<int> mMercenaryIds = new List<int>();
        private List<SavegamePartner> mPartners = new List<SavegamePartner>();

        /// <summary>
        /// Protobuf field numbers identify members in stored data, so renumbering or reusing one
        /// breaks reading existing briefs.
        /// </summary>
        [ProtoMember(1)]
        public Guid CampaignGuid { get; set; }

        [ProtoMember(2)]
        public int CampaignId { get; set; }

        [ProtoMember(3)]
        public string CustomDisplayName { get; set; }

        [ProtoMember(4)]
        public TimeSpan PlayTime { get; set; }

        [ProtoMember(5)]
        public string CurrentProgress { get; set; }

        [ProtoMember(6)]
        public List<int> MercenaryIds
        {
            get { return mMercenaryIds; }
            [UsedImplicitly]
            set { mMercenaryIds = value; }
        }

        /// <summary>
        /// Has no ProtoMember number, unlike the members around it, so it is not part of the
        /// protobuf contract.
        /// </summary>
        public List<SavegamePartner> Partners
        {
            get { return mPartners; }
            [UsedImplicitly]
            set { mPartners = value; }
        }

        [fsIgnore]
        public int? AutoSaveId { get; set; }
        [fsIgnore]
        public string SavegamePath { get; set; }

        [fsIgnore]
        public List<MercenaryBrief> Mercenaries { get; } = new List<MercenaryBrief>();

        [ProtoMember(7)]
        public DateTime SaveTime { get; set; }

        [ProtoContract]
        public class MercenaryBrief
        {
            [ProtoMember(1)]
            public string Portrait { get; }

            public MercenaryBrief(string portrait)
            {
                Portrait = portrait;
            }
        }

        [fsIgnore]
        public string LevelName { get; set; }

        [fsIgnore]
        public bool IsCorruptData { get; set; }

        [ProtoMember(8)]
        public string Difficulty { get; set; }

        /// <summary>
        /// Reverses the natural order: an earlier SaveTime compares greater, so sorting puts the
        /// most recent save first. A null other throws when SaveTime is read.
        /// </summary>
        public int CompareTo(SavegameBrief other)
        {
            if (SaveTime < other.SaveTime)
            {
                return +1;
            }
            if (SaveTime > other.SaveTime)
            {
                return -1;
            }

            return 0;
        }
    }
}
