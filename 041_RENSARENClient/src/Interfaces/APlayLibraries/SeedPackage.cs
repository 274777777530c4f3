/*
 * Holds four unsigned 32-bit seed values as one value, with equality, hashing and text output all
 * defined over those four fields.
 */
namespace RENSAREN.Client.Interfaces.APlayLibraries
{
	public struct SeedPackage
	{
		public uint Seed0;

		public uint Seed1;

		public uint Seed2;

		public uint Seed3;

		public SeedPackage(uint Seed0__, uint Seed1__, uint Seed2__, uint Seed3__)
		{
			Seed0 = Seed0__;
			Seed1 = Seed1__;
			Seed2 = Seed2__;
			Seed3 = Seed3__;
		}

		public static bool operator == (SeedPackage a, SeedPackage b)
		{
			if (object.ReferenceEquals(a, b))
			{
				return true;
			}
			
			if (((a == null) || (b == null)))
			{
				return false;
			}

			// Two packages are equal only when each seed matches the seed in the same position.
			return ((((a.Seed0 == b.Seed0) && (a.Seed1 == b.Seed1)) && (a.Seed2 == b.Seed2)) && (a.Seed3 == b.Seed3));
		}

		public override bool Equals(object obj)
		{
			if (object.ReferenceEquals(null, obj))
			{
				return false;
			}

			if (obj.GetType() != typeof(SeedPackage))
			{
				return false;
			}

			SeedPackage a = this;
			SeedPackage b = (SeedPackage)obj;

			if (object.ReferenceEquals(a, b))
			{
				return true;
			}
			
			if (((a == null) || (b == null)))
			{
				return false;
			}

			return ((((a.Seed0 == b.Seed0) && (a.Seed1 == b.Seed1)) && (a.Seed2 == b.Seed2)) && (a.Seed3 == b.Seed3));
		}

		public override int GetHashCode()
		{
			// The sum ignores position, so (1,2,0,0) and (2,1,0,0) hash alike but compare unequal;
			// equal packages still get equal hashes.
			return (((Seed0.GetHashCode() + Seed1.GetHashCode()) + Seed2.GetHashCode()) + Seed3.GetHashCode());
		}

		public static bool operator != (SeedPackage a, SeedPackage b)
		{
			return (!(a == b));
		}

		public override string ToString()
		{
			// Prints the seeds in field order, so new SeedPackage(1,2,3,4) gives "[1][2][3][4]".
			return ((("["+Seed0.ToString()+"]"+"["+Seed1.ToString()+"]")+"["+Seed2.ToString()+"]")+"["+Seed3.ToString()+"]");
		}
    };
};
