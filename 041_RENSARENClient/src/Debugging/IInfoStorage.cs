/*
 * Stores reference-type content, tagged with a string info type.
 */
namespace RENSAREN.Client.Debugging
{
    public interface IInfoStorage
    {
        void Store<T>(string infoType, T content) where T : class;
    }
}
