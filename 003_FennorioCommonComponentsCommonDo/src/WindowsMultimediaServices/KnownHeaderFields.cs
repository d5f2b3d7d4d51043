namespace Fennorio.CommonComponents.CommonDomain.WindowsMultimediaServices
{
    using System;

    using System.Linq;

    /// <summary>
    /// This enum contains all the keys present in the header and tail reader file header_tail.dct file.
    /// The first value of field from left column is taken then second value is taken after pipe sign if more
    /// values are given.
    /// </summary>
    public enum KnownHeaderFields : byte
    {
        /// <summary>
        /// Values count up from 0 in declaration order with no explicit numbers. Inserting or
        /// reordering members changes every later value, and the byte base allows at most 256
        /// members.
        /// </summary>
        Version,
        JobNumber,
        SubjectId,
        AuthorId,
        AuthorName,
        SubjectName,
        DictStart,
        DictEnd,
        JobLength,
        Priority,
        ReportId,
        ReportName,
        DeptId,
        DeptName,
        FacilityId,
        FacilityName,
        TranId,
        TranName,
        TranStart,
        TranEnd,
        VisitDate,
        AccessNumber,
        AccountNumber,
        RequisNumber,
        Status,
        StatusChar,
        Comments,
        DueBy,
        RouteId,
        SubjectKey
    }
}
