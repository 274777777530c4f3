/*
 * Chains two calculations, so applying this one applies First and then Second to the same
 * ActivityParameters. Both parts are exposed to JSON serialization under the names First and
 * Second.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility;
using Dalvevio.Core.Compatibility.Serialization;
using Dalvevio.GameLogic.Calculations;
using JsonFx.Json;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld
{
	public class CombinedCalculation : ICalculation<ActivityParameters>, IJsonSerializableObject
	{
		private ACalculation mFirst;
		private ACalculation mSecond;

		public ACalculation First
		{
			get { return mFirst; }
			set { mFirst = value; }
		}

		public ACalculation Second
		{
			get { return mSecond; }
			set { mSecond = value; }
		}
    
		public void ApplyTo(ActivityParameters activityContext)
		{
			// Either part may be null and is then skipped. Order matters, because Second sees any
			// changes First made to the context.
			if (First != null)
				First.ApplyTo(activityContext);

			if (Second != null)
				Second.ApplyTo(activityContext);
		}

    public IDictionary<string, SerializableMember> GetMemberMap()
    {
      return new MemberMapBuilder<CombinedCalculation>(this)
        .Entry("First", o => o.First, (o, v) => o.First = v)
        .Entry("Second", o => o.Second, (o, v) => o.Second = v)
        .Build();
    }
	}
}
