namespace PrilaVik.Generated.Intern.Client
{
    /// <summary>
    /// Marks an object that can stand as the init object of a designed class. While a generated
    /// readFromStream builds an instance, it is put on the APlayInitializer so the user class's
    /// constructor can fetch it and bind to it instead of creating a new one.
    /// </summary>
    public interface APInitOb
    {
    }
}
