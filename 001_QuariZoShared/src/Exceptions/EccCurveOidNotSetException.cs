/*
 * Exception type with no data of its own. Each of its four constructors passes straight to the
 * base Exception, and the protected one restores an instance from SerializationInfo during runtime
 * serialization.
 */
using System;
using System.Runtime.Serialization;

namespace QuariZo.Shared.Exceptions
{
    public class EccCurveOidNotSetException : Exception
    {
        public EccCurveOidNotSetException()
        {
        }

        public EccCurveOidNotSetException(string message) : base(message)
        {
        }

        public EccCurveOidNotSetException(string message, Exception innerException) : base(message, innerException)
        {
        }

        protected EccCurveOidNotSetException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
