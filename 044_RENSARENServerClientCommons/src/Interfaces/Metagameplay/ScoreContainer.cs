/*
 * Collects ScoreData entries in a private list. The identifiable-container base class reads that
 * list through Source, and serialization reaches it through the member map.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Serialization;
using Dalvevio.GameLogic.Framework;
using JsonFx.Json;

namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay
{
    public class ScoreContainer : AContainerOfIdentifiables<ScoreData>, IJsonSerializableObject
    {
        readonly IList<ScoreData> mScores =
            new List<ScoreData>();

        protected override IEnumerable<ScoreData> Source => mScores;

        public IDictionary<string, SerializableMember> GetMemberMap()
        {
            // The list is serialized under "Scores", not under the field name.
            return new MemberMapBuilder<ScoreContainer>(this)
                      .List("Scores", c => c.mScores)
                      .Build();
        }

        /// <summary>
        /// Appends the entry without checking for null or for duplicate Ids.
        /// </summary>
        public void Add(ScoreData scoreData)
        {
            mScores.Add(scoreData);
        }
    }
}
