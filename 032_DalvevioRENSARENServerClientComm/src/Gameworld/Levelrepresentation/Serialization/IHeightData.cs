/*
 * Height-keyed table of values of T, built from entries that each carry a top-down and a bottom-up
 * height. Callers can evaluate the value at a height with a fallback default, fetch the bounding
 * entries around a height, test for a value or for emptiness, and replace or optimize the
 * contents. They can also ask whether a height change crosses a border matching a predicate.
 */
using System;
using System.Collections.Generic;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization
{
    public interface IHeightData<T> : IEnumerable<HeightDataEntry<T>>, IInstantiable
    {
        void Add(T data, float topDownHeight, float bottomUpHeight);

        void Add(HeightDataEntry<T> entry);

        T Evaluate(float height, T defaultT = default(T));

        void GetBounds(float height, out HeightDataEntry<T> lowerBound, out HeightDataEntry<T> upperBound);

        bool HasAny(T data);

        bool IsEmpty();

        void ReplaceWith(IHeightData<T> data);

        void Optimize();

        bool CrossesAnyBorder(float preHeight, float postHeight, Func<T, bool> check);
    }
}
