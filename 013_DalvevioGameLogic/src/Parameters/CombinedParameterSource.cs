/*
 * Merges several parameter containers into one view: each read of Source walks Sources in list
 * order and passes every parameter to a fresh Environment's AddOrReplace. The member map
 * serializes only the Sources list, and the private constructor gives the deserializer an empty
 * list to fill.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.Core.Compatibility.Serialization;
using Dalvevio.GameLogic.Framework;
using JsonFx.Json;

namespace Dalvevio.GameLogic.Parameters
{
    public class CombinedParameterSource : AContainerOfIdentifiables<Parameter>, IJsonSerializableObject
    {
        [UsedImplicitly]
        public static CombinedParameterSource CreateForDeserialization()
        {
            return new CombinedParameterSource();
        }

        IDictionary<string, SerializableMember> IJsonSerializableObject.GetMemberMap()
        {
            return new MemberMapBuilder<CombinedParameterSource>(this)
                .List("Sources", o => o.Sources)
                .Build();
        }

        private CombinedParameterSource()
        {
            Sources = new List<IContainerOfIdentifiables<Parameter>>();
        }

        public List<IContainerOfIdentifiables<Parameter>> Sources { get; set; }
        public CombinedParameterSource(IEnumerable<IContainerOfIdentifiables<Parameter>> sources)
        {
            // ToList copies the given sequence, so later changes to the caller's collection do not
            // reach this source.
            Sources = sources.ToList();
        }

        protected override IEnumerable<Parameter> Source
        {
            get
            {
                // A new environment per read means nothing is cached between reads and each result
                // reflects the sources' current contents.
                var environment = new Environment();
                foreach (var source in Sources)
                {
                    source.Apply(environment.AddOrReplace);
                }
                return environment;
            }
        }
    }
}
