/*
 * Carries either a loaded value or an error message; success means Error is null.
 */
using System;
using UnityEngine;

namespace RENSAREN.UnityCommons.Utilities
{
    public class LoadResult<T>
    {
        public string Error { get; private set; }

        public T Value { get; private set; }

        /// <summary>
        /// CreateErrorResult(null) therefore yields a succeeded result whose Value is the type's
        /// default.
        /// </summary>
        public bool Succeeded => Error == null;

        private LoadResult()
        {
        }

        public LoadResult(T configuration)
        {
            Value = configuration;
        }

        public static LoadResult<T> CreateFromException(Exception exception)
        {
            return CreateErrorResult(exception.ToString());
        }

        public static LoadResult<T> CreateErrorResult(string error)
        {
            return new LoadResult<T> {Error = error};
        }

        /// <summary>
        /// A failed source keeps its error and the conversion is never called.
        /// </summary>
        public static LoadResult<T> CreateFrom<TOther>(LoadResult<TOther> loadResult, Func<TOther, T> conversion)
        {
            if (!loadResult.Succeeded)
            {
                return CreateErrorResult(loadResult.Error);
            }
            return new LoadResult<T>(conversion(loadResult.Value));
        }
    }
}
