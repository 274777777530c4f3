/*
 * Maps ContentType enum values to the MIME strings sent as the Content-Type header of REST
 * requests, through one internal static lookup.
 */
namespace FENREREN.Core.Network
{
    class RestConfigurationUtils
    {
        /*value of the Content-Type header needed for REST API call*/
        private const string APPL_JSON = "application/json";
        private const string APPL_XML = "application/xml";
        private const string APPL_ATOM_XML = "application/atom+xml";
        private const string APPL_WWW_FORM_URLENCODED = "application/x-www-form-urlencoded";
        private const string MULTI_FORM_DATA = "multipart/form-data";
        private const string TXT_HTML = "text/html";
        private const string TXT_PLAIN = "text/plain";


        /// <summary>
        /// return String for given ContentType-enum type
        /// </summary>
        /// <param name="type">ContentType to retriev string</param>
        internal static string GetRestConfigurationTypeString(ContentType type)
        {
            // There is one case per constant, so a new ContentType member needs its own case here
            // or it will quietly map to JSON.
            switch (type)
            {
                case ContentType.APPLICATION_JSON: return APPL_JSON;
                case ContentType.APPLICATION_XML: return APPL_XML;
                case ContentType.APPLICATION_ATOM_XML: return APPL_ATOM_XML;
                case ContentType.APPLICATION_X_WWW_FORM_URLENCODED: return APPL_WWW_FORM_URLENCODED;
                case ContentType.MULTIPART_FORM_DATA: return MULTI_FORM_DATA;
                case ContentType.TEXT_HTML: return TXT_HTML;
                case ContentType.TEXT_PLAIN: return TXT_PLAIN;
                // Any value not listed above, including an integer cast to ContentType, ends here,
                // so callers always get a non-null header value.
                default: return APPL_JSON;
            }
        }
    }
}
