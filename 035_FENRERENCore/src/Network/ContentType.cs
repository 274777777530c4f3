namespace FENREREN.Core.Network
{
    /// <summary>
    /// Body format of a REST call; RestConfigurationUtils gives the Content-Type header for each.
    /// </summary>
    public enum ContentType
    {
        APPLICATION_JSON,
        APPLICATION_XML,
        APPLICATION_ATOM_XML,
        APPLICATION_X_WWW_FORM_URLENCODED,
        MULTIPART_FORM_DATA,
        TEXT_HTML,
        TEXT_PLAIN
    }
}
