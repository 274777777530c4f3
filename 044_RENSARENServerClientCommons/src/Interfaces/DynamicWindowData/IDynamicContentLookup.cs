/*
 * Looks up an untyped content object by its numeric id.
 */
namespace RENSAREN.ServerClientCommons.Interfaces.DynamicWindowData
{   
    public interface IDynamicContentLookup
    {
        object Get(ulong contentId);
    }
}
