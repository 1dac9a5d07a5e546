/*
 * Treats two alternatives as equal when their Value strings match, ignoring case under the
 * invariant culture, and hashes Value the same way so hashed collections group them consistently.
 */
using CECommon.Interfaces;
using System;
using System.Collections.Generic;

namespace VeltaRio
{
    class AlternativeEqualityComparer : IEqualityComparer<IAlternative>
    {
        public bool Equals(IAlternative x, IAlternative y)
        {
            return x.Value.Equals(y.Value, StringComparison.InvariantCultureIgnoreCase);
        }

        public int GetHashCode(IAlternative obj)
        {
            return StringComparer.InvariantCultureIgnoreCase.GetHashCode(obj.Value);
        }
    }
}
