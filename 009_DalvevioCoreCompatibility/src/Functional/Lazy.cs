/*
 * Defers calling a factory until Value is first read, then returns the cached result on every
 * later read.
 */
namespace Dalvevio.Core.Compatibility.Functional
{
    using System;

    public class Lazy<T>
    {
        private readonly Func<T> mValueFunc;
        private T mValue;

        public Lazy(Func<T> valueFunc)
        {
            mValueFunc = valueFunc;
            WasRetrieved = false;
            mValue = default(T);
        }

        public T Value
        {
            get
            {
                if (!WasRetrieved)
                {
                    // The flag is set before the factory runs. If the factory throws, later reads
                    // return default(T) without trying again. A read made from inside the factory
                    // also gets default(T).
                    WasRetrieved = true;
                    mValue = mValueFunc();
                }

                return mValue;
            }
        }

        public bool WasRetrieved { get; private set; }
    }
}
