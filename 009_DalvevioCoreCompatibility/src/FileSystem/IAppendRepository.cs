/*
 * Repository of T items that can be read in full, appended one or many at a time, and cleaned.
 */
using System.Collections.Generic;
namespace Dalvevio.Core.Compatibility.FileSystem {
    public interface IAppendRepository<T> {
        IEnumerable<T> ReadAll();
        void Append(T gameEvent);
        void Append(IEnumerable<T> gameEvents);
        void Clean();
    }
}
