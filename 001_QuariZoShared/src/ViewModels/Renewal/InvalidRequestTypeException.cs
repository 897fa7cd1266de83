/*
 * Exception thrown when a loaded renewal request yields a certificate type not defined in
 * CertificateType. The parameterless form supplies a default message.
 */
using System.Runtime.Serialization;

namespace QuariZo.Shared.ViewModels.Renewal
{
    public sealed class InvalidRequestTypeException : Exception
    {
        public InvalidRequestTypeException() : base("Loaded certificate request has invalid type!")
        {

        }

        public InvalidRequestTypeException(string message) : base(message)
        {
        }

        public InvalidRequestTypeException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public InvalidRequestTypeException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
