// Stand-in for the JsonFx fork's SerializableMember: one entry of an IJsonSerializableObject's
// member map, bound to its owner either by a member name (property or field, of any visibility,
// found on the owner's type or a base type) or by a getter/setter pair with a declared type.
using System;
using System.Reflection;

namespace JsonFx.Json
{
    public class SerializableMember
    {
        private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        private readonly object mOwner;
        private readonly Func<object, object> mGetter;
        private readonly Action<object, object> mSetter;

        public SerializableMember(object owner, string memberName)
        {
            if (owner == null) throw new ArgumentNullException("owner");
            if (string.IsNullOrEmpty(memberName)) throw new ArgumentNullException("memberName");
            mOwner = owner;
            for (Type type = owner.GetType(); type != null; type = type.BaseType)
            {
                PropertyInfo property = type.GetProperty(memberName, Flags);
                if (property != null && property.GetIndexParameters().Length == 0)
                {
                    MemberType = property.PropertyType;
                    mGetter = property.GetValue;
                    if (property.SetMethod != null)
                    {
                        mSetter = property.SetValue;
                    }
                    else
                    {
                        // A getter-only auto property is written through its backing field.
                        FieldInfo backing = type.GetField("<" + memberName + ">k__BackingField", Flags);
                        if (backing != null) mSetter = backing.SetValue;
                    }
                    return;
                }
                FieldInfo field = type.GetField(memberName, Flags);
                if (field != null)
                {
                    MemberType = field.FieldType;
                    mGetter = field.GetValue;
                    mSetter = field.SetValue;
                    return;
                }
            }
            throw new ArgumentException(string.Format("{0} has no property or field named {1}", owner.GetType().FullName, memberName), "memberName");
        }

        public SerializableMember(object owner, Type memberType, Action<object, object> setter, Func<object, object> getter)
        {
            if (owner == null) throw new ArgumentNullException("owner");
            if (memberType == null) throw new ArgumentNullException("memberType");
            mOwner = owner;
            MemberType = memberType;
            mSetter = setter;
            mGetter = getter;
            IsBoundByDelegates = true;
        }

        /// <summary>
        /// The declared type; the reader converts JSON values to it before setting them.
        /// </summary>
        public Type MemberType { get; private set; }

        /// <summary>
        /// Members given by a getter/setter pair receive JSON arrays as arrays (see JsonDataReader).
        /// </summary>
        internal bool IsBoundByDelegates { get; private set; }

        internal bool CanWrite { get { return mSetter != null; } }

        public object GetValue()
        {
            if (mGetter == null) throw new InvalidOperationException("Member has no getter");
            return mGetter(mOwner);
        }

        public void SetValue(object value)
        {
            if (mSetter == null) throw new InvalidOperationException("Member has no setter");
            mSetter(mOwner, value);
        }
    }
}
