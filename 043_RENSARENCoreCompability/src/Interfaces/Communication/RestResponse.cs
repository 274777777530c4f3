namespace RENSAREN.Core.Compability.Interfaces.Communication
{
    /// <summary>
    /// The answer to a REST call: the HTTP status and the body as text.
    /// </summary>
    public class RestResponse
    {
        public System.Net.HttpStatusCode StatusCode { get; set; }

        public string Content { get; set; }
    }
}
