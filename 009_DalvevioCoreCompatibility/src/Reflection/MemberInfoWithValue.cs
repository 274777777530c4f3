/*
 * Pairs an existing MemberInfo with a delegate that produces a value, so code that walks members
 * by reflection can carry both in one object. Name, type, declaring and reflected types, and
 * custom attribute lookups all forward to the wrapped member. Only GetValue uses the delegate.
 */
using System;
using System.Reflection;

namespace Dalvevio.Core.Compatibility.Reflection
{
    public class MemberInfoWithValue : MemberInfo
    {
        readonly Func<object> mGetValueDelegate;
        readonly MemberInfo mMethodInfo;

        public object GetValue()
        {
            // The delegate runs again on each call, so the result reflects the member's state when
            // GetValue is called, not when the wrapper was built.
            return mGetValueDelegate.Invoke();
        }

        /// <summary>
        /// Neither argument is checked here, so a null member or delegate only fails later, when
        /// something is forwarded to it.
        /// </summary>
        public MemberInfoWithValue(MemberInfo methodInfo, Func<object> getValueDelegate)
        {
            mMethodInfo = methodInfo;
            mGetValueDelegate = getValueDelegate;
        }

        public override object[] GetCustomAttributes(bool inherit)
        {
            return mMethodInfo.GetCustomAttributes(inherit);
        }

        public override bool IsDefined(Type attributeType, bool inherit)
        {
            return mMethodInfo.IsDefined(attributeType, inherit);
        }

        public override MemberTypes MemberType
        {
            get { return mMethodInfo.MemberType; }
        }

        public override string Name
        {
            get { return mMethodInfo.Name; }
        }

        public override Type DeclaringType
        {
            get { return mMethodInfo.DeclaringType; }
        }

        public override Type ReflectedType
        {
            get { return mMethodInfo.ReflectedType; }
        }

        public override object[] GetCustomAttributes(Type attributeType, bool inherit)
        {
            return mMethodInfo.GetCustomAttributes(attributeType, inherit);
        }
    }
}
