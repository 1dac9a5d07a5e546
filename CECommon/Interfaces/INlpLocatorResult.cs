/*
 * Declares no members, so the type only marks Nlp locator results.
 */
using System;
using System.Collections.Generic;

namespace CECommon.Interfaces
{
    public interface INlpLocatorResult
    {
    }
}
