/*
 * Exception raised for mail service failures, with the usual constructors, including the
 * serialization one.
 */
using System.Runtime.Serialization;

namespace QuariZo.Shared.Services.Messages;

public class MailServiceException : Exception
{
    public MailServiceException()
    {
    }

    public MailServiceException(string message)
        : base(message)
    {
    }

    public MailServiceException(string message, Exception innerException)
        : base(message, innerException)
    {
    }

    protected MailServiceException(SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
    }
}
