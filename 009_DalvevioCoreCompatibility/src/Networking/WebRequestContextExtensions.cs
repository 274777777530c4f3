/*
 * Checks whether a request context carries a body and turns that body into bytes. The body goes to
 * the context's RequestSerializer through the generic ISerializer.Serialize method, and the text
 * it returns is encoded as UTF-8 unless another encoding is given.
 */
using System;
using System.Reflection;
using System.Text;

namespace Dalvevio.Core.Compatibility.Networking
{
    public static class WebRequestContextExtensions
    {
        public static bool HasBody(this IWebRequestContext self)
        {
            return self.Body != null;
        }

        public static byte[] SerializeBodyToBytes(this IWebRequestContext self)
        {
            return self.SerializeBodyToBytes(Encoding.UTF8);
        }

        public static byte[] SerializeBodyToBytes(this IWebRequestContext self, Encoding encoding)
        {
            // The body is checked before the serializer, so a context that lacks both reports the
            // missing body.
            if (!self.HasBody())
            {
                throw new InvalidOperationException("Cannot serialize body, since no body is set.");
            }

            if (self.RequestSerializer == null)
            {
                throw new InvalidOperationException("Cannot serialize body, since no serializer is set.");
            }
            // Body is typed as object, so reflection is used to close Serialize over the body's
            // runtime type, with string as the output type. For a List<int> body,
            // Serialize<List<int>, string> is invoked.
            var serializeMethod = typeof(ISerializer).GetMethod("Serialize").MakeGenericMethod(self.Body.GetType(), typeof(string));

            var requestBody = (string)serializeMethod.Invoke(self.RequestSerializer, new[] { self.Body });

            var requestValue = encoding.GetBytes(requestBody);

            return requestValue;
        }
    }
}
