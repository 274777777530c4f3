/*
 * A seedable xorshift generator built from four 32-bit words of state. Every draw first advances
 * the state with Shift and then reads the newest word, mSeed3. Because UpdateSeed replaces all
 * four words, two instances given the same SeedPackage produce identical sequences.
 * CreateSeedPackage advances this generator to produce such a package.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.AoT;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Communication;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.RandomNumbers;
using RENSAREN.Core.Compatibility.Coverage;

namespace RENSAREN.ServerClientCommons.Gameworld.RandomNumbers
{
    public class XORShiftRandomNumberGenerator : IRandomNumberGenerator
    {
        private uint mSeed0 = 123456789;
        private uint mSeed1 = 362436069;
        private uint mSeed2 = 521288629;
        private uint mSeed3 = 88675123;

        [IgnoreForCoverage]
        public XORShiftRandomNumberGenerator(uint seed0, uint seed1, uint seed2, uint seed3)
        {
            mSeed0 = seed0;
            mSeed1 = seed1;
            mSeed2 = seed2;
            mSeed3 = seed3;
        }

        public XORShiftRandomNumberGenerator()
        {
        }

        public double GetRandomDouble()
        {
            Shift();
            // This scales the fresh 32-bit word to a double by dividing it by a fixed constant.
            return Math.Abs((mSeed3)/(4294967294.0));
        }

        public uint GetRandomUnsignedInt()
        {
            Shift();
            return mSeed3;
        }

        public void UpdateSeed(SeedPackage seedPackage)
        {
            mSeed0 = seedPackage.Seed0;
            mSeed1 = seedPackage.Seed1;
            mSeed2 = seedPackage.Seed2;
            mSeed3 = seedPackage.Seed3;
        }

        public SeedPackage CreateSeedPackage()
        {
            // This consumes four draws, so the generator's own sequence moves on after creating a
            // package for another generator.
            return new SeedPackage(GetRandomUnsignedInt(), GetRandomUnsignedInt(), GetRandomUnsignedInt(), GetRandomUnsignedInt());
        }

        public T SelectRandomItem<T>(List<T> candidates) where T : class
        {
            Logger.Debug("SEED PACKAGE: \n{0}\n{1}\n{2}\n{3}", mSeed0, mSeed1, mSeed2, mSeed3);
            // The candidate count must be positive. An empty list makes the modulo in GetRandomInt
            // divide by zero and throw.
            var index = GetRandomInt(candidates.Count);
            return candidates[index];
        }

        public int GetRandomInt(int range)
        {
            // The result lies in 0 to range minus 1. For example, a draw of 10 with range 3 gives
            // index 1. A range of 0 throws DivideByZeroException.
            return (int)(GetRandomUnsignedInt()%range);
        }

        public T SelectRandomItem<T>(List<WeightedItem<T>> candidates)
        {
            // This does a roulette-wheel pick. For weights 1 and 3 the total is 4, and a draw of
            // 0.5 gives 2.0. The running sum is 1 after the first item, which is below 2, and 4
            // after the second, so the second item is returned.
            var selectIndex = GetRandomDouble()*candidates.SumAotCompatible(c => c.Weight);
            var cumulativeWeight = 0.0f;
            foreach (var candidate in candidates)
            {
                cumulativeWeight += candidate.Weight;
                if (selectIndex <= cumulativeWeight)
                {
                    return candidate.Item;
                }
            }
            // If rounding leaves selectIndex above the summed weights, the last candidate is
            // returned.
            return candidates[candidates.Count - 1].Item;
        }

        private void Shift()
        {
            // This is the xorshift step. The oldest word is mixed with left and right shifts and
            // folded into the new last word, while the other three words slide down one place.
            var t = mSeed0 ^ (mSeed0 << 11);
            mSeed0 = mSeed1;
            mSeed1 = mSeed2;
            mSeed2 = mSeed3;
            mSeed3 = mSeed3 ^ (mSeed3 >> 19) ^ t ^ (t >> 8);
        }

        public static XORShiftRandomNumberGenerator CreateRandomNumberGeneratorShuffeldByTime()
        {
            var rng = new XORShiftRandomNumberGenerator();
            var dateTime = DateTime.Now;
            // Each default-state draw is multiplied by a component of the current local time. The
            // product is computed as a long and truncated back to uint, so instances created at
            // different times get different seeds.
            rng.UpdateSeed(new SeedPackage(
                (uint) ((rng.GetRandomUnsignedInt())*dateTime.Second),
                (uint) ((rng.GetRandomUnsignedInt())*dateTime.Minute),
                (uint) ((rng.GetRandomUnsignedInt())*dateTime.Hour),
                (uint) ((rng.GetRandomUnsignedInt())*dateTime.Day)));
            return rng;
        }
    }
}
