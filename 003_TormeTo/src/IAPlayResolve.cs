namespace TormeTo
{
    /// <summary>
    /// The application's resolver for resources the library asks for by name; it is registered
    /// with APlayInternUserResolver.SetResolveEngine.
    /// </summary>
    public interface IAPlayResolve
    {
    }
}
