/*
 * Produces deterministic pseudo-random numbers from four 32-bit state words with a xorshift step:
 * every draw shifts the state once and returns the new last word, either as a uint or scaled to a
 * double. The state can be set from explicit seeds, a SeedPackage or the time provider's ticks,
 * and read back through CurrentSeeds, so generators given equal seeds yield equal sequences. List
 * selection, shuffling and weighted picking all consume draws and change the state.
 */
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Communication;
using RENSAREN.Core.Compatibility.Time;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers
{
    public class XORShiftRandomNumberGenerator : IRandomNumberGenerator
    {
        private uint mSeed0 = 123456789;
        private uint mSeed1 = 362436069;
        private uint mSeed2 = 521288629;
        private uint mSeed3 = 88675123;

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

        /// <summary>
        /// Creates a random number generator from a given SeedPackage
        /// </summary>
        /// <param name="initialSeeds"></param>
        public XORShiftRandomNumberGenerator(SeedPackage initialSeeds)
        {
            UpdateSeeds(initialSeeds);
        }

        /// <summary>
        /// Generates a random double value.
        /// </summary>
        /// <returns></returns>
        public double GetRandomDouble()
        {
            Shift();
            // Divides by the largest uint, so the result lies in 0 to 1 inclusive: a state word of
            // 4294967295 gives exactly 1.0 and 0 gives 0.0.
            return Math.Abs((mSeed3 / 4294967295.0));
        }

        /// <summary>
        /// Generates a random unsigned integer value.
        /// </summary>
        /// <returns></returns>
        public uint GetRandomUnsignedInt()
        {
            Shift();
            return mSeed3;
        }

        /// <summary>
        /// Updates the current seeds to the new SeedPackage provided.
        /// </summary>
        /// <param name="seedPackage"></param>
        public void UpdateSeeds(SeedPackage seedPackage)
        {
            mSeed0 = seedPackage.Seed0;
            mSeed1 = seedPackage.Seed1;
            mSeed2 = seedPackage.Seed2;
            mSeed3 = seedPackage.Seed3;
        }

        public void UpdateSeeds(ATimeProvider timeProvider)
        {
            long ticks = timeProvider.UtcNow.Ticks;
            mSeed0 = (uint)ticks;
            // Takes the low 32 bits of the tick count, folds higher bits into the second word, and
            // derives the last two words from the first, exactly as CreateFromTimeProvider does.
            mSeed1 = (uint)((ticks ^ (ticks >> 15)));
            mSeed2 = mSeed0 ^ (mSeed0 << 13);
            mSeed3 = mSeed0 ^ (mSeed0 << 17);
        }

        public static XORShiftRandomNumberGenerator CreateFromTimeProvider(ATimeProvider timeProvider)
        {
            long ticks = timeProvider.UtcNow.Ticks;
            uint seed0 = (uint)ticks;
            uint seed1 = (uint)((ticks ^ (ticks >> 15)));
            uint seed2 = seed0 ^ (seed0 << 13);
            uint seed3 = seed0 ^ (seed0 << 17);

            return new XORShiftRandomNumberGenerator(seed0, seed1, seed2, seed3);
        }

        /// <summary>
        /// Creates a new SeedPackage from the next four random values.
        /// </summary>
        /// <returns></returns>
        public SeedPackage CreateSeedPackage()
        {
            // Consumes four draws, so the package holds the next four outputs and this generator's
            // state moves past them.
            return new SeedPackage(GetRandomUnsignedInt(), GetRandomUnsignedInt(), GetRandomUnsignedInt(), GetRandomUnsignedInt());
        }

        /// <summary>
        /// Property returning a new created SeedsPackage instance containing the current seed values.
        /// </summary>
        public SeedPackage CurrentSeeds
        {
            get
            {
                return new SeedPackage(mSeed0, mSeed1, mSeed2, mSeed3);
            }
        }

        public T SelectRandomItem<T>(List<T> candidates)
        {
            // index formel mit NichtpositiverZahl % AnzahlElemente ergibt irregulare Zahl
            // durch Zuweisung eines uint in einen long konnte NichtpositiverZahl in eine positive Zahl verwandelt werden und index ist korrekt
            long index = GetRandomUnsignedInt() % candidates.Count;
            return candidates[(int)index];
        }

        public T SelectRandomItem<T>(T[] candidates)
        {
            long index = GetRandomUnsignedInt() % candidates.Length;
            return candidates[(int)index];
        }

        public List<T> CreateRandomizedList<T>(List<T> original)
        {
            List<T> copyOfOriginal = original.ToList();
            RandomizeList(copyOfOriginal);
            return copyOfOriginal;
        }

        public void RandomizeList<T>(List<T> original)
        {
            if (original.Any())
            {
                List<T> copyOfOriginal = original.ToList();
                original.Clear();
                while (copyOfOriginal.Any())
                {
                    // Each pass consumes one draw, so shuffling n items advances the state n
                    // times. Remove drops the first element equal to the drawn one, so the list
                    // shrinks by one per pass even with duplicates.
                    T selectedRandomItem = SelectRandomItem(copyOfOriginal);
                    copyOfOriginal.Remove(selectedRandomItem);
                    original.Add(selectedRandomItem);
                }
            }
        }

        public uint GetCheckSum()
        {
            // Sums the four state words; equal states always give equal sums, though different
            // states can give the same sum.
            return mSeed0 + mSeed1 + mSeed2 + mSeed3;
        }

        public T SelectRandomItemFromWeightedList<T>(List<IWeightedItem<T>> candidates)
        {
            float totalWeight = 0;
            for (int i = 0; i < candidates.Count; i++)
            {
                var item = candidates[i];
                totalWeight += item.Weight;
            }

            // Picks the first candidate whose running weight reaches the roll. With weights 1 and
            // 3 the total is 4; a double of 0.5 rolls 2.0, which exceeds 1 but not 4, so the
            // second item is returned.
            double rolledValue = GetRandomDouble() * totalWeight;
            float itemWeight = 0;
            foreach (var item in candidates)
            {
                itemWeight += item.Weight;
                if ((float)rolledValue <= itemWeight)
                {
                    return item.Item;
                }
            }

            // Reached only when no running weight reaches the roll, and falls back to the first
            // candidate.
            return candidates.FirstOrDefaultAotCompatible().Item;
        }

        /// <summary>
        /// Xorshift algorithm taken from Wikipedia:
        /// http://en.wikipedia.org/wiki/Xorshift#Example_implementation
        /// </summary>
        private void Shift()
        {
            uint temporaryMagicNumber;

            // One xorshift step: the old first word is mixed into the new last word while the
            // other three words move down one place.
            temporaryMagicNumber = mSeed0 ^ (mSeed0 << 11);
            mSeed0 = mSeed1;
            mSeed1 = mSeed2;
            mSeed2 = mSeed3;
            mSeed3 = (mSeed3 ^ (mSeed3 >> 19)) ^ (temporaryMagicNumber ^ (temporaryMagicNumber >> 8));
        }
    }
}
