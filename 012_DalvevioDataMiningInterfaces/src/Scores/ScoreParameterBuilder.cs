/*
 * Builds the flat name/value arrays that HttpNetworkScoreReceiver sends as request parameters.
 * ValueFilter is optional: it stores a filter pair and returns the builder, so it has to be called
 * before one of the terminal methods. Each terminal method returns an array holding any filter
 * entries first, followed by its own pairs.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Annotations;
using Dalvevio.Core.Compatibility.Functional;

namespace Dalvevio.DataMining.Interfaces.Scores
{
    [Internal]
    internal sealed class ScoreParameterBuilder
    {
        /// <summary>
        /// Empty by default, so no filter is sent. A second ValueFilter call replaces the stored
        /// pair rather than adding to it.
        /// </summary>
        private object[] mValueFilterParameters = new object[0];

        public ScoreParameterBuilder ValueFilter(float valueFilterStart, float valueFilterEnd)
        {
            // The float values are boxed into the array as floats, even when the caller passed
            // ints.
            mValueFilterParameters = new object[] {
                    "ValueFilterStart", valueFilterStart,
                    "ValueFilterEnd", valueFilterEnd};
            return this;
        }

        public object[] Window(int start, int count)
        {
            return WithFilter(new object[]{
                    "Start", start,
                    "Count", count});
        }

        public object[] WindowAroundRank(int centerRank, int width)
        {
            return WithFilter(new object[]{
                    "Center", centerRank,
                    "Width", width});
        }

        public object[] WindowAroundEntity(string entityId, int width)
        {
            return WithFilter(new object[]{
                    "EntityId", entityId,
                    "Width", width});
        }

        public object[] Page(int pageStart, int pageEnd)
        {
            return WithFilter(new object[]{
                    "PageStart", pageStart,
                    "PageEnd", pageEnd});
        }

        /// <summary>
        /// Example: ValueFilter(10, 20).Page(1, 3) yields ValueFilterStart, 10, ValueFilterEnd, 20,
        /// PageStart, 1, PageEnd, 3. The filter entries always come first.
        /// </summary>
        private object[] WithFilter(params object[] parameters)
        {
            var result = new List<object>(mValueFilterParameters);
            result.AddMany(parameters);
            return result.ToArray();
        }
    }
}
