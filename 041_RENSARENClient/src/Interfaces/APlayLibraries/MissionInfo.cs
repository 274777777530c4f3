/*
 * Bundles a match configuration string with three communication channel objects into one value, so
 * a mission can be passed and compared as a single unit. Equality, hashing and text output all
 * work field by field over the same four fields.
 */
namespace RENSAREN.Client.Interfaces.APlayLibraries
{
	public struct MissionInfo
	{
		public string MatchConfiguration;

		public IGameworldCommunicationObject GameworldChannel;

		public IMissionInstanceCommunicationObject MissionInstanceChannel;

		public IMissionCommandCommunicationObject MissionCommandChannel;

		/// <summary>
		/// Copies each argument into its field as given; null channels are accepted, and
		/// GetHashCode and ToString handle them.
		/// </summary>
		public MissionInfo(string MatchConfiguration__, IGameworldCommunicationObject GameworldChannel__, IMissionInstanceCommunicationObject MissionInstanceChannel__, IMissionCommandCommunicationObject MissionCommandChannel__)
		{
			MatchConfiguration = MatchConfiguration__;
			GameworldChannel = GameworldChannel__;
			MissionInstanceChannel = MissionInstanceChannel__;
			MissionCommandChannel = MissionCommandChannel__;
		}

		public static bool operator == (MissionInfo a, MissionInfo b)
		{
			if (object.ReferenceEquals(a, b))
			{
				return true;
			}
			
			if (((a == null) || (b == null)))
			{
				return false;
			}

			// Strings compare by content. The channel fields are interface-typed, so == on them
			// compares object references and does not call any Equals override.
			return (((((a.MatchConfiguration == b.MatchConfiguration) && (a.GameworldChannel == b.GameworldChannel)) && (a.MissionInstanceChannel == b.MissionInstanceChannel)) && (a.MissionCommandChannel == b.MissionCommandChannel)));
		}

		public override bool Equals(object obj)
		{
			if (object.ReferenceEquals(null, obj))
			{
				return false;
			}

			// The exact type check lets the unboxing cast below succeed, and a boxed value of any
			// other type returns false.
			if (obj.GetType() != typeof(MissionInfo))
			{
				return false;
			}

			MissionInfo a = this;
			MissionInfo b = (MissionInfo)obj;

			if (object.ReferenceEquals(a, b))
			{
				return true;
			}
			
			if (((a == null) || (b == null)))
			{
				return false;
			}

			return (((((a.MatchConfiguration == b.MatchConfiguration) && (a.GameworldChannel == b.GameworldChannel)) && (a.MissionInstanceChannel == b.MissionInstanceChannel)) && (a.MissionCommandChannel == b.MissionCommandChannel)));
		}

		public override int GetHashCode()
		{
			// Adds the four hashes, counting a null channel as 0, so values that are equal under
			// == produce equal sums.
			return ((((MatchConfiguration.GetHashCode() + (GameworldChannel == null ? 0 : GameworldChannel.GetHashCode())) + (MissionInstanceChannel == null ? 0 : MissionInstanceChannel.GetHashCode())) + (MissionCommandChannel == null ? 0 : MissionCommandChannel.GetHashCode())));
		}

		public static bool operator != (MissionInfo a, MissionInfo b)
		{
			return (!(a == b));
		}

		public override string ToString()
		{
			// Wraps each field in brackets, and a null channel prints as empty brackets; with all
			// three channels null, a configuration "cfg" gives "[cfg][][][]".
			return ((("["+MatchConfiguration.ToString()+"]"+"["+(GameworldChannel == null ? "" : GameworldChannel.ToString())+"]")+"["+(MissionInstanceChannel == null ? "" : MissionInstanceChannel.ToString())+"]")+"["+(MissionCommandChannel == null ? "" : MissionCommandChannel.ToString())+"]");
		}
    };
};
