/*
 * Maps vertical ranges to values of T: each entry holds a MinHeight, a MaxHeight and a datum.
 * Entries stay in insertion order, and the queries scan from newest to oldest, so later entries
 * win where ranges overlap. Optimize merges overlapping same-value entries in place. ReplaceWith
 * and the copy constructor rebuild the list with fresh entry objects.
 */
#region

using System;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.Core.Compatibility.Functional;
using FullSerializer;
using ProtoBuf;

#endregion

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization {
    /// <summary>
    /// IgnoreListHandling makes protobuf-net write this enumerable type as an object with members,
    /// so the entries go out under tag 1 instead of the class being treated as a list.
    /// </summary>
    [ProtoContract(IgnoreListHandling = true)]
    [fsIgnoreIEnumberable]
    public class HeightData<T> : IHeightData<T> {
        private const           float               EPSILON             = 0.01f;
        private static readonly EqualityComparer<T> sEqualityComparer   = EqualityComparer<T>.Default;
        
        [UsedImplicitly]
        public HeightData() { }

        public HeightData(IHeightData<T> other) { ReplaceWith(other); }

        [ProtoMember(1)]
        public List<HeightDataEntry<T>> mEntries { get; set; } = new List<HeightDataEntry<T>>();
        
        public IEnumerator<HeightDataEntry<T>> GetEnumerator() { return mEntries.GetEnumerator(); }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

        /// <summary>
        /// The arguments run top then bottom: topDownHeight becomes MaxHeight and bottomUpHeight
        /// becomes MinHeight.
        /// </summary>
        public void Add(T data, float topDownHeight, float bottomUpHeight) {
            HeightDataEntry<T> entry = new HeightDataEntry<T> {Data = data, MinHeight = bottomUpHeight, MaxHeight = topDownHeight};
            mEntries.Add(entry);
        }

        public void Add(HeightDataEntry<T> entry) {
            mEntries.Add(entry);
        }

        public bool HasAny(T data) { return mEntries.FirstOrDefault(p => p.Data.Equals(data)) != null; }

        public bool IsEmpty() { return mEntries.IsEmpty(); }

        /// <summary>
        /// Ranges include both ends and the newest match wins. With entry A over 0 to 2 added
        /// before B over 1 to 3, height 1.5 gives B, 0.5 gives A and 4 gives defaultT.
        /// </summary>
        public T Evaluate(float height, T defaultT = default(T)) {
            for (int i = mEntries.Count - 1; i >= 0; i--) {
                HeightDataEntry<T> entry = mEntries[i];

                if (height >= entry.MinHeight && height <= entry.MaxHeight) { return entry.Data; }
            }

            return defaultT;
        }

        /// <summary>
        /// lowerBound is the entry whose MaxHeight is strictly below height and nearest to it;
        /// upperBound is the entry whose MinHeight is strictly above it and nearest. An entry
        /// spanning height counts for neither, and an output stays null if nothing qualifies. For
        /// example, with A over 0..1, B over 4..6 and height 2, the results are A and B.
        /// </summary>
        public void GetBounds(float height, out HeightDataEntry<T> lowerBound, out HeightDataEntry<T> upperBound) {
            lowerBound = null;
            upperBound = null;

            for (int i = mEntries.Count - 1; i >= 0; i--) {
                HeightDataEntry<T> entry = mEntries[i];

                if (entry.MaxHeight < height) {
                    if (lowerBound == null || Math.Abs(entry.MaxHeight - height) < Math.Abs(lowerBound.MaxHeight - height)) { lowerBound = entry; }
                }

                if (entry.MinHeight > height) {
                    if (upperBound == null || Math.Abs(entry.MinHeight - height) < Math.Abs(upperBound.MinHeight - height)) { upperBound = entry; }
                }
            }
        }

        public object Instantiate() { return new HeightData<T>(this); }

        /// <summary>
        /// Clears first, so a null argument leaves this instance empty. Each source entry is
        /// re-added as a new HeightDataEntry, although a reference-type Data object is shared.
        /// </summary>
        public void ReplaceWith(IHeightData<T> data) {
            mEntries.Clear();

            if (data != null) {
                foreach (HeightDataEntry<T> entry in data) { Add(entry.Data, entry.MaxHeight, entry.MinHeight); }
            }
        }

        /// <summary>
        /// combines all entries of the same data, which are overlapping
        /// </summary>
        public void Optimize() {
            EqualityComparer<T> cmp = EqualityComparer<T>.Default;

            for (int n = 0; n < mEntries.Count; n++) {
                HeightDataEntry<T> entryOuter = mEntries[n];

                for (int i = n + 1; i < mEntries.Count; i++) {
                    HeightDataEntry<T> entryInner = mEntries[i];

                    if (cmp.Equals(entryInner.Data, entryOuter.Data)) {
                        // Both tests allow EPSILON of slack. For same-data entries outer 0..2 and
                        // inner 1..3, only minFits holds, so outer widens to 0..3 and inner is
                        // removed; an inner of 0.5..1.5 fits both tests and is just removed. After
                        // a removal, i steps back so the next entry is not skipped. entryOuter is
                        // changed in place, which also affects outside references to that object.
                        bool minFits = entryInner.MinHeight >= entryOuter.MinHeight - EPSILON && entryInner.MinHeight < entryOuter.MaxHeight + EPSILON;
                        bool maxFits = entryInner.MaxHeight <= entryOuter.MaxHeight + EPSILON && entryInner.MaxHeight > entryOuter.MinHeight - EPSILON;

                        if (minFits && maxFits) {
                            mEntries.RemoveAt(i);
                            i--;
                        } else if (minFits) {
                            entryOuter.MaxHeight = entryInner.MaxHeight;
                            mEntries.RemoveAt(i);
                            i--;
                        } else if (maxFits) {
                            entryOuter.MinHeight = entryInner.MinHeight;
                            mEntries.RemoveAt(i);
                            i--;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when, for some entry whose data passes check, moving from preHeight to
        /// postHeight crosses that entry's MinHeight in either direction. The comparisons are
        /// strict, so landing exactly on MinHeight does not count, and MaxHeight is never looked
        /// at.
        /// </summary>
        public bool CrossesAnyBorder(float preHeight, float postHeight, Func<T, bool> check) {
            for (int i = mEntries.Count - 1; i >= 0; i--) {
                HeightDataEntry<T> entry = mEntries[i];

                if (check(entry.Data)) {
                    if ((preHeight < entry.MinHeight && postHeight > entry.MinHeight) || (preHeight > entry.MinHeight && postHeight < entry.MinHeight)) { return true; }
                }
            }

            return false;
        }
    }

    [ProtoContract]
    public class HeightDataEntry<T> {
        [UsedImplicitly]
        public HeightDataEntry() { }

        public HeightDataEntry(T data, float min, float max) {
            MinHeight = min;
            MaxHeight = max;
            Data      = data;
        }

        [ProtoMember(1)]
        public float MinHeight { get; set; }

        /// <summary>
        /// The initializer and DefaultValue both use float.MaxValue, so an entry built without an
        /// explicit top has no upper limit.
        /// </summary>
        [ProtoMember(2)]
        [DefaultValue(float.MaxValue)]
        public float MaxHeight { get; set; } = float.MaxValue;

        [ProtoMember(3)]
        public T Data { get; set; }

        public override string ToString() { return $"{nameof(HeightDataEntry<T>)}<{typeof(T).Name}>(min: {MinHeight}, max: {MaxHeight}, data: {Data})"; }
    }
}
