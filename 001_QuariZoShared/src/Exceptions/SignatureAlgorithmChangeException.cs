/*
 * Exception that records the current and requested SignatureAlgorithmOid values when switching
 * from one to the other is refused. The two-value constructor builds the default message from both
 * values and chains to the message overload. The public constructors set Current and New, while
 * the protected serialization constructor leaves both at their default values.
 */
using ICA.NET.ICAPKI2.Enums;
using System;

namespace QuariZo.Shared.Exceptions
{
    public class SignatureAlgorithmChangeException : Exception
    {
        public SignatureAlgorithmChangeException(SignatureAlgorithmOid current, SignatureAlgorithmOid @new) : this($"SignatureAlgorithm cannot be changed from '{current}' to '{@new}'.", current, @new)
        {
        }

        public SignatureAlgorithmChangeException(string message, SignatureAlgorithmOid current, SignatureAlgorithmOid @new) : base(message)
        {
            Current = current;
            New = @new;
        }

        public SignatureAlgorithmChangeException(string message, Exception innerException, SignatureAlgorithmOid current, SignatureAlgorithmOid @new) : base(message, innerException)
        {
            Current = current;
            New = @new;
        }

        protected SignatureAlgorithmChangeException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
        
        public SignatureAlgorithmOid Current { get; }
        public SignatureAlgorithmOid New { get; }
    }
}
