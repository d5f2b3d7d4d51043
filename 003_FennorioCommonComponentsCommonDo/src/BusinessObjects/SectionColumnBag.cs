/*
 * Declares the column types a section can hold and the time units used alongside them, each enum
 * starting with an Invalid member at zero.
 */
using System;
using System.Collections.Generic;

namespace Fennorio.CommonComponents.CommonDomain.BusinessObjects
{
    [CLSCompliant(true)]
    public enum SectionColumnType
    {
        Invalid,
        Text,
        List,
        FilteredList,
        Number,
        Formula,
        DateAndTime,        
        Boolean,
        DateShiftFormula,
        DateDiffFormula,
        RichText,
        Image
    }

    [CLSCompliant(true)]
    public enum TimeLapse
    {
        Invalid,
        Years,
        Months,
        Days,
        Hours
    }
}
