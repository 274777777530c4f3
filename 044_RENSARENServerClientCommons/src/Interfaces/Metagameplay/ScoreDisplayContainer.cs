/*
 * Collects ScoreDisplayData entries in a private list. The identifiable-container base class reads
 * that list through Source, and serialization reaches the same list through the member map.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Serialization;
using Dalvevio.GameLogic.Framework;
using JsonFx.Json;

namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay
{
    public class ScoreDisplayContainer : AContainerOfIdentifiables<ScoreDisplayData>, IJsonSerializableObject
    {
        readonly IList<ScoreDisplayData> mScoreDisplays =
            new List<ScoreDisplayData>();

        protected override IEnumerable<ScoreDisplayData> Source => mScoreDisplays;

        public IDictionary<string, SerializableMember> GetMemberMap()
        {
            // The list is serialized under "ScoreDisplays", and the lambda gives the builder
            // access to the private field.
            return new MemberMapBuilder<ScoreDisplayContainer>(this)
                      .List("ScoreDisplays", c => c.mScoreDisplays)
                      .Build();
        }

        /// <summary>
        /// Appends the entry as given; null and repeated Ids are not rejected here.
        /// </summary>
        public void Add(ScoreDisplayData scoreData)
        {
            mScoreDisplays.Add(scoreData);
        }
    }
}
