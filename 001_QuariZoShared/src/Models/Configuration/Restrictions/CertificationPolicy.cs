using System;
using System.Linq;

namespace QuariZo.Shared.Models.Configuration.Restrictions
{
    /// <summary>
    /// A policy OID string with implicit conversion to and from string.
    /// </summary>
    public class CertificationPolicy
    {
        public string Value { get; set; }

        public static implicit operator CertificationPolicy(string cp)
        {
            return new CertificationPolicy() { Value = cp };
        }

        public static implicit operator string(CertificationPolicy cp)
        {
            return cp.Value;
        }

        /// <summary>
        /// Equal when both OIDs have the same number of components, the first seven match and the
        /// tenth matches; the eighth and ninth are ignored. OIDs with fewer than ten components
        /// must match in full.
        /// </summary>
        public static bool operator ==(CertificationPolicy cp1, CertificationPolicy cp2)
        {
            if (ReferenceEquals(cp1, cp2))
                return true;
            if (cp1 is null || cp2 is null)
                return false;
            var v1 = cp1.Value.Split('.').AsSpan();
            var v2 = cp2.Value.Split('.').AsSpan();
            if (v1.Length != v2.Length)
                return false;
            if (v1.Length < 10)
                return v1.SequenceEqual(v2);
            if(!v1.Slice(0, 7).SequenceEqual(v2.Slice(0,7)))
                return false;
            if(v1[9] != v2[9])
                return false;
            return true;
        }

        public static bool operator !=(CertificationPolicy cp1, CertificationPolicy cp2)
        {
            return !(cp1 == cp2);
        }
    }
}
