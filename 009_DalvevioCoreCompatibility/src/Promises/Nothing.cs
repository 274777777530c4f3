using Dalvevio.Core.Compatibility.Annotations;

// ReSharper disable once CheckNamespace
namespace Dalvevio.Core.Compatibility.Promises
{
    /// <summary>
    /// Denotes a "void" return value or nothing.
    /// Use for an IPromise which doesn't "return" a value but should still serve its purpose of waiting for an asynchronous process to complete.
    /// </summary>
	[MarkerClass]
    public sealed class Nothing
    { }
}
