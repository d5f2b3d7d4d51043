/*
 * Lists the kinds of change an autotext can carry, with None first.
 */
using System;

namespace Fennorio.CommonComponents.CommonDomain.BusinessObjects
{
    [CLSCompliant(true)]
    public enum AutotextStatus
    {
        None,
        Added,
        Updated,
        Deleted
    }
}
