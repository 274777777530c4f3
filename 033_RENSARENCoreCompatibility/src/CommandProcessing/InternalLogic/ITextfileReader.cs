/*
 * Returns a text file's lines for a path, as an array.
 */
namespace RENSAREN.Core.Compatibility.CommandProcessing.InternalLogic
{
    public interface ITextfileReader
    {
        string[] Read(string path);
    }
}
