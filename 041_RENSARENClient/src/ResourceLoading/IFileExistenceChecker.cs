/*
 * Reports whether a file exists at a given path.
 */
namespace RENSAREN.Client.ResourceLoading
{
    public interface IFileExistenceChecker
    {
        bool Exists( string path );
    }
}
