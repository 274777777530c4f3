/*
 * Supplies the application data path as a read-only string.
 */
namespace Dalvevio.Core.Compatibility.FileSystem {
    public interface IRepositoryConfiguration {
        string AppDataPath { get; }
    }
}
