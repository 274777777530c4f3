/*
 * Stores AetherShellInformation entries in a private list. That list is the Source read by the
 * identifiable-container base class and is also the list handed to the member map for
 * serialization.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Serialization;
using Dalvevio.GameLogic.Framework;
using JsonFx.Json;

namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay
{
    public class ShellInformationContainer : AContainerOfIdentifiables<AetherShellInformation>, IJsonSerializableObject
    {
        /// <summary>
        /// The field is readonly, so Source and the member map always see the same list object.
        /// </summary>
        readonly IList<AetherShellInformation> mInformations =
            new List<AetherShellInformation>();

        protected override IEnumerable<AetherShellInformation> Source => mInformations;

        public IDictionary<string, SerializableMember> GetMemberMap()
        {
            return new MemberMapBuilder<ShellInformationContainer>(this)
                      .List("Informations", c => c.mInformations)
                      .Build();
        }

        /// <summary>
        /// Appends the entry without a null check or a duplicate Id check.
        /// </summary>
        public void Add(AetherShellInformation information)
        {
            mInformations.Add(information);
        }
    }
}
