/*
 * Declares a callback that receives an HTTP result as a string-keyed dictionary.
 */
using System.Collections.Generic;

namespace  FENREREN.Core.Network
{
    public delegate void HttpResultResponse(Dictionary<string,object> response);
}
