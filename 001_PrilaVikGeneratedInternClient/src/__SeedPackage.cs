/*
 * Holds four unsigned 32-bit seeds as one value, with equality that compares the seeds one by one,
 * a summed hash and a bracketed text form.
 */
namespace PrilaVik.Generated.Intern.Client {
    /// <summary>
    /// Assigning or passing a package copies all four seeds, and a default instance has every seed
    /// at zero.
    /// </summary>
    public struct __SeedPackage {
        public uint Seed0;
        public uint Seed1;
        public uint Seed2;
        public uint Seed3;
        public __SeedPackage(uint Seed0__, uint Seed1__, uint Seed2__, uint Seed3__) {
            Seed0 = Seed0__;
            Seed1 = Seed1__;
            Seed2 = Seed2__;
            Seed3 = Seed3__;
        }
        public static bool operator ==(__SeedPackage a, __SeedPackage b) {
            if (System.Object.ReferenceEquals(a, b)) return true;
            if ((object)a == null || (object)b == null) return false;
            // Packages are equal only when each seed matches its counterpart in the same position,
            // so swapping two seeds makes them unequal.
            return a.Seed0 == b.Seed0 && a.Seed1 == b.Seed1 && a.Seed2 == b.Seed2 && a.Seed3 == b.Seed3;
        }
        public override bool Equals(object obj) {
            if (System.Object.ReferenceEquals(null, obj)) {
                return false;
            }
            // Anything that is not exactly this type yields false here, before the unboxing cast
            // below can throw.
            if (obj.GetType() != typeof(__SeedPackage)) {
                return false;
            }
            __SeedPackage a = this;
            __SeedPackage b = (__SeedPackage)obj;
            if (System.Object.ReferenceEquals(a, b)) return true;
            if ((object)a == null || (object)b == null) return false;
            return a.Seed0 == b.Seed0 && a.Seed1 == b.Seed1 && a.Seed2 == b.Seed2 && a.Seed3 == b.Seed3;
        }
        public override int GetHashCode() {
            // The hash adds the four seed hashes, so (1,2,3,4) and (4,3,2,1) both give 10.
            return Seed0.GetHashCode() + Seed1.GetHashCode() + Seed2.GetHashCode() + Seed3.GetHashCode();
        }
        public static bool operator !=(__SeedPackage a, __SeedPackage b) {
            // This is the negation of ==, so the two operators never disagree.
            return !(a == b);
        }
        public override string ToString() {
            // Seeds (1,2,3,4) print as "[1][2][3][4]".
            return "[" + Seed0.ToString() + "][" + Seed1.ToString() + "][" + Seed2.ToString() + "][" + Seed3.ToString() + "]";
        }
    }
}
