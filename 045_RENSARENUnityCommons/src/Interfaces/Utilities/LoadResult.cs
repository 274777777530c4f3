/*
 * Wraps the outcome of a load as either a value or an error message, and counts it as a success
 * only while the error is null. Static factories build failed results from a message or an
 * exception, or convert another result's value while carrying its error over.
 */
using System;

namespace RENSAREN.UnityCommons.Interfaces.Utilities
{
    public class LoadResult<T>
    {
        public static LoadResult<T> CreateFromException(Exception exception)
        {
            return CreateErrorResult(exception.ToString());
        }

        public static LoadResult<T> CreateErrorResult(string error)
        {
            return new LoadResult<T>
            {
                Error = error
            };
        }

        public static LoadResult<T> CreateFrom<TOther>(LoadResult<TOther> loadResult, Func<TOther, T> conversion)
        {
            // The conversion runs only on success; for a failed source it is never called and only
            // the error text is copied.
            return loadResult.Succeeded ? new LoadResult<T>(conversion(loadResult.Value)) : CreateErrorResult(loadResult.Error);
        }

        public string Error { get; private set; }
        public T Value { get; private set; }

        private LoadResult() { }

        public LoadResult(T configuration)
        {
            Value = configuration;
        }

        public bool Succeeded
        {
            get { return Error == null; }
        }
    }
}
