/*
 * Builds a dictionary that maps entry names to SerializableMember objects for JSON serialization.
 * Each fluent method adds one entry that records a member type and a setter and getter lambda; the
 * lambdas cast the untyped target back to the parent type when they run. Build hands out the
 * collected dictionary. The non-generic builder takes the parent per call and holds the shared
 * helper that list setters use to refill a list from an object array.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Functional;
using JsonFx.Json;

namespace Dalvevio.Core.Compatibility.Serialization
{
    [CLSCompliant(false)]
    public class MemberMapBuilder<TParent> where TParent : class, IJsonSerializableObject
    {
        /// <summary>
        /// Handed to every SerializableMember this builder creates; the getter and setter lambdas
        /// receive their target as an argument at call time instead.
        /// </summary>
        readonly TParent mParent;
        readonly IDictionary<string, SerializableMember> mMemberMap = new Dictionary<string, SerializableMember>();

        public MemberMapBuilder(TParent parent)
        {
            // The check is on the type argument, not on the runtime type of parent, so a
            // non-generic TParent passes even if parent is an instance of a derived generic class.
            if (typeof(TParent).IsGenericType)
            {
                throw new NotSupportedException("Due to iOS restrictions, you cannot use the MemberMapBuilder with generic types.");
            }
            mParent = parent;
        }

        public MemberMapBuilder<TParent> List<TElement>(string entryName, Func<TParent, IList<TElement>> listGetter)
        {
            var member = new SerializableMember(mParent, typeof(List<object>), // type should be 'List<object>' because we might not have TElement while deserializing
                (o, v) => DeserializeList(listGetter, o, v), o => SerializeList(listGetter, o));
            // Like every Add in this builder, a second entry with the same name makes the
            // Dictionary throw ArgumentException.
            mMemberMap.Add(new KeyValuePair<string, SerializableMember>(entryName, member));
            return this;
        }

        private static object SerializeList<TElement>(Func<TParent, IList<TElement>> memberGetter, object target)
        {
            return memberGetter((TParent)target);
        }

        /// <summary>
        /// Keeps the parent's own list instance: the list is fetched, emptied, then refilled. The
        /// getter must therefore return a non-null, mutable list, and value must be an object array
        /// for the helper's cast to succeed.
        /// </summary>
        private static void DeserializeList<TElement>(Func<TParent, IList<TElement>> memberGetter, object target, object value)
        {
            var list = memberGetter((TParent)target);
            list.Clear();
            MemberMapBuilder.ConvertAndAddAoTCompatible(value, list);
        }

        public MemberMapBuilder<TParent> Property(string propertyName)
        {
            // Only the name is passed, so finding and accessing the property is left to
            // SerializableMember.
            mMemberMap.Add(new KeyValuePair<string, SerializableMember>(propertyName, new SerializableMember(mParent, propertyName)));
            return this;
        }

        public MemberMapBuilder<TParent> UlongEntry(string entryName, Func<TParent, ulong> getterFunc, Action<TParent, ulong> setterFunc)
        {
            var member = new SerializableMember(mParent, typeof(ulong), (o, v) => SetUlongValue(setterFunc, o, v), o => getterFunc((TParent)o));
            mMemberMap.Add(entryName, member);
            return this;
        }

        /// <summary>
        /// Checks the parent with ValidateParentType, so a wrong parent gives ArgumentException.
        /// The unbox requires a boxed ulong exactly: a boxed long 5 throws InvalidCastException.
        /// </summary>
        private void SetUlongValue(Action<TParent, ulong> setterFunc, object o, object v)
        {
            var parent = ValidateParentType(o);
            setterFunc(parent, (ulong)v);
        }

        public MemberMapBuilder<TParent> IntEntry(string entryName, Func<TParent, int> getterFunc, Action<TParent, int> setterFunc)
        {
            // Unlike the ulong and class entries, a wrong parent here fails with
            // InvalidCastException from the direct cast, not with the ArgumentException from
            // ValidateParentType.
            var member = new SerializableMember(mParent, typeof(int), (o, v) => setterFunc((TParent)o, (int)v), o => getterFunc((TParent)o));
            mMemberMap.Add(entryName, member);
            return this;
        }

        public MemberMapBuilder<TParent> FloatEntry(string entryName, Func<TParent, float> getterFunc, Action<TParent, float> setterFunc)
        {
            var member = new SerializableMember(mParent, typeof(float), (o, v) => setterFunc((TParent)o, (float)v), o => getterFunc((TParent)o));
            mMemberMap.Add(entryName, member);
            return this;
        }

        public MemberMapBuilder<TParent> Entry(string entryName, Type memberType, Func<TParent, object> getterFunc, Action<TParent, object> setterFunc)
        {
            // TMember is inferred as object here, so SetValue's cast never fails and the value
            // reaches setterFunc untyped; memberType is only recorded on the member.
            var member = new SerializableMember(mParent, memberType, (o, v) => SetValue(o, v, setterFunc), o => GetValue(o, getterFunc));
            mMemberMap.Add(entryName, member);
            return this;
        }

        public MemberMapBuilder<TParent> Entry<TMember>(string entryName, Func<TParent, TMember> getterFunc, Action<TParent, TMember> setterFunc) where TMember : class
        {
            // The class constraint lets GetValue and SetValue share the `as`-based check; a null
            // value passes through the cast to the setter unchanged.
            var member = new SerializableMember(mParent, typeof(TMember), (o, v) => SetValue(o, v, setterFunc), o => GetValue(o, getterFunc));
            mMemberMap.Add(new KeyValuePair<string, SerializableMember>(entryName, member));
            return this;
        }

        private static TMember GetValue<TMember>(object parent, Func<TParent, TMember> getterFunc) where TMember : class
        {
            var typedParent = ValidateParentType(parent);
            return getterFunc(typedParent);
        }

        private static void SetValue<TMember>(object parent, object value, Action<TParent, TMember> setterFunc) where TMember : class
        {
            var typedParent = ValidateParentType(parent);
            var typedValue = (TMember)value;
            setterFunc(typedParent, typedValue);
        }

        private static TParent ValidateParentType(object parent)
        {
            // `as` yields null both for an object of another type and for a null parent, so a null
            // parent is rejected here too.
            var typedParent = parent as TParent;
            if (typedParent == null)
            {
                throw new ArgumentException(string.Format("{0} is not of expected type {1}", parent, typeof(TParent)));
            }
            return typedParent;
        }

        public IDictionary<string, SerializableMember> Build()
        {
            // Returns the builder's own dictionary, not a copy, so entries added through the
            // builder afterwards also appear in it.
            return mMemberMap;
        }

        public KeyValuePair<string, SerializableMember> Single()
        {
            // LINQ Single throws InvalidOperationException unless exactly one entry has been
            // added.
            return mMemberMap.Single();
        }

        public MemberMapBuilder<TParent> Add(IEnumerable<KeyValuePair<string, SerializableMember>> members)
        {
            mMemberMap.AddMany(members);
            return this;
        }

        public MemberMapBuilder<TParent> Add(string entryName, SerializableMember member)
        {
            mMemberMap.Add(entryName, member);
            return this;
        }
    }

    /// <summary>
    /// Same pattern without a fixed parent type: each List call names its own TParent. The entry's
    /// recorded type is IList&lt;TElement&gt;, whereas the generic builder records
    /// List&lt;object&gt;.
    /// </summary>
    public class MemberMapBuilder
    {
        readonly IDictionary<string, SerializableMember> mMemberMap = new Dictionary<string, SerializableMember>();

        public MemberMapBuilder List<TParent, TElement>(object parent, string memberName, Func<TParent, IList<TElement>> listGetter)
        {
            var member = new SerializableMember(parent, typeof(IList<TElement>),
                (o, v) => DeserializeList(listGetter, o, v), o => SerializeList(listGetter, o));
            mMemberMap.Add(memberName, member);
            return this;
        }

        private static object SerializeList<TParent, TElement>(Func<TParent, IList<TElement>> memberGetter, object target)
        {
            return memberGetter((TParent)target);
        }

        private static void DeserializeList<TParent, TElement>(Func<TParent, IList<TElement>> memberGetter, object target, object value)
        {
            var list = memberGetter((TParent)target);
            list.Clear();
            ConvertAndAddAoTCompatible(value, list);
        }

        /// <summary>
        /// Casts value to an object array and adds each element after casting it to TElement. For
        /// example, an object array holding 1 and 2 fills an IList&lt;int&gt; with 1 and 2. An
        /// element of another boxed type throws partway, leaving the earlier elements added; a null
        /// value fails when its enumerator is requested.
        /// </summary>
        internal static void ConvertAndAddAoTCompatible<TElement>(object value, IList<TElement> list)
        {
            var enumerator = ((Object[])value).GetEnumerator();
            while (enumerator.MoveNext())
            {
                list.Add((TElement)enumerator.Current);
            }
        }


        public MemberMapBuilder Add(IEnumerable<KeyValuePair<string, SerializableMember>> members)
        {
            mMemberMap.AddMany(members);
            return this;
        }

        public MemberMapBuilder Add(KeyValuePair<string, SerializableMember> member)
        {
            // ICollection.Add on a Dictionary throws ArgumentException if the key already exists.
            mMemberMap.Add(member);
            return this;
        }

        public IDictionary<string, SerializableMember> Build()
        {
            return mMemberMap;
        }
    }
}
