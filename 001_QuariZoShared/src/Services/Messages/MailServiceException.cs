/*
 * Exception type that adds no members of its own; each of its four constructors passes a message,
 * an inner exception or serialization data straight to System.Exception.
 */
using System.Runtime.Serialization;

namespace QuariZo.Shared.Services.Messages
{
	public class MailServiceException : System.Exception
	{
		public MailServiceException() { }

		public MailServiceException(string message) : base(message) { }

		public MailServiceException(string message, System.Exception innerException) : base(message, innerException) { }

		protected MailServiceException(
			SerializationInfo info,
			StreamingContext context)
			: base(info, context)
		{ }
	}
}
