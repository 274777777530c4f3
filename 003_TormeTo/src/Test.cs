/*
 * Hands out increasing 64-bit ids, starting from 0, one per call.
 */
using System;

namespace TormeTo
{
    public class Test
    {
        private static UInt64 testId = 0;
        public static UInt64 GetNextIdForTest()
        {
            return testId++;
        }
    }
}
