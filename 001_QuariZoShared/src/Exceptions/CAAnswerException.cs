/*
 * Exception that carries a status string beside its message. ToString renders it as "status:
 * message" instead of the default exception text.
 */
using System;

namespace QuariZo.Shared.Exceptions
{
    public class CAAnswerException : Exception
    {
        public string Status { get; set; }
        public CAAnswerException(string status, string message) : base(message)
        {
            Status = status;
        }

        public override string ToString()
        {
            return $"{Status}: {Message}";
        }
    }
}
