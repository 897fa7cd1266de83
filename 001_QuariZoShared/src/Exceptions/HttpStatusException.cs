/*
 * Exception that pairs a System.Net.HttpStatusCode with a message. ToString prints the enum member
 * name and then the message, so status 404 gives "NotFound: ...".
 */
using System;
using System.Net;

namespace QuariZo.Shared.Exceptions
{
    public class HttpStatusException : Exception
    {
        public HttpStatusCode StatusCode { get; set; }

        public HttpStatusException(HttpStatusCode status, string message) : base(message)
        {
            StatusCode = status;
        }

        public override string ToString()
        {
            return $"{StatusCode}: {Message}";
        }
    }
}
