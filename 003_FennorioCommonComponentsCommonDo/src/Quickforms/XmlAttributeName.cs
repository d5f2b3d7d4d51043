namespace Fennorio.CommonComponents.CommonDomain.Quickforms
{
    /// <summary>
    /// Enumerator for all the control attributes
    /// </summary>
    public enum XmlAttributeName
    {
        /// <summary>
        /// Invalid.
        /// </summary>
        Invalid,

        /// <summary>
        /// Width attribute
        /// </summary>
        Width,

        /// <summary>
        /// Height attribute
        /// </summary>
        Height,

        /// <summary>
        /// Name attribute
        /// </summary>
        Name,

        /// <summary>
        /// Top attribute
        /// </summary>
        Top,

        /// <summary>
        /// Left attribute
        /// </summary>
        Left,

        /// <summary>
        /// TabIndex attribute
        /// </summary>
        TabIndex,

        /// <summary>
        /// ForeColor attribute
        /// </summary>
        ForeColor,

        /// <summary>
        /// ReadOnlyForeColor attribute
        /// </summary>
        ReadOnlyForeColor,

        /// <summary>
        /// BackColor attribute
        /// </summary>
        BackColor,

        /// <summary>
        /// Parent attribute
        /// </summary>
        Parent,

        /// <summary>
        /// Text attribute
        /// </summary>
        Text,

         /// <summary>
        /// MasterControl attribute
        /// </summary>
        MasterControl,

        /// <summary>
        /// ReportText attribute
        /// </summary>
        ReportText,

        /// <summary>
        /// Mandatory attribute
        /// </summary>
        Mandatory,

        /// <summary>
        /// Tag attribute
        /// </summary>
        Tag,

        /// <summary>
        /// IncludeIfNotChanged attribute
        /// </summary>
        IncludeIfNotChanged,

        /// <summary>
        /// Multiline attribute
        /// </summary>
        Multiline,

        /// <summary>
        /// SizeMode attribute
        /// </summary>
        SizeMode,

        /// <summary>
        /// Image attribute
        /// </summary>
        Image,

        /// <summary>
        /// Style attribute
        /// </summary>
        Style,

        /// <summary>
        /// CheckState attribute
        /// </summary>
        CheckState,

        /// <summary>
        /// ListStyle attribute
        /// </summary>
        ListStyle,

        /// <summary>
        /// Bold attribute
        /// </summary>
        Bold,

        /// <summary>
        /// Italic attribute
        /// </summary>
        Italic,

        /// <summary>
        /// Underline attribute
        /// </summary>
        Underline,

        /// <summary>
        /// NullText attribute
        /// </summary>
        NullText,

        /// <summary>
        /// DropDownStyle attribute
        /// </summary>
        DropDownStyle,

        /// <summary>
        /// DataValue attribute
        /// </summary>
        DataValue,

        /// <summary>
        /// DisplayText attribute
        /// </summary>
        DisplayText,

        /// <summary>
        /// Notes attribute
        /// </summary>
        Notes,

        /// <summary>
        /// Items attribute
        /// </summary>
        Items,

        /// <summary>
        /// Label attribute
        /// </summary>
        Label,

        /// <summary>
        /// Font attribute
        /// </summary>
        Font,

        /// <summary>
        /// ThreeState attribute
        /// </summary>
        ThreeState,

        /// <summary>
        /// TopColor attribute
        /// </summary>
        TopColor,

        /// <summary>
        /// BottomColor attribute
        /// </summary>
        BottomColor,

        /// <summary>
        /// ItemText attribute
        /// </summary>
        ItemText,

        /// <summary>
        /// PopupForm attribute
        /// </summary>
        PopupForm,

        /// <summary>
        /// Maximum attribute
        /// </summary>
        Maximum,

        /// <summary>
        /// Minimum attribute
        /// </summary>
        Minimum,

        /// <summary>
        /// Increment attribute
        /// </summary>
        Increment,

        /// <summary>
        /// Column attribute
        /// </summary>
        Column,

        /// <summary>
        /// Value attribute
        /// </summary>
        Value,

        /// <summary>
        /// SmallChange attribute
        /// </summary>
        SmallChange,

        /// <summary>
        /// LargeChange attribute
        /// </summary>
        LargeChange,

        /// <summary>
        /// Orientation attribute
        /// </summary>
        Orientation,

        /// <summary>
        /// AccessibleName attribute
        /// </summary>
        AccessibleName,

        /// <summary>
        /// ReportSeparator attribute
        /// </summary>
        ReportSeparator,

        /// <summary>
        /// TableOrientation attribute
        /// </summary>
        TableOrientation,

        /// <summary>
        /// TableEntryRestriction attribute
        /// </summary>
        TableEntryRestriction,

        /// <summary>
        /// TableReverseOrder attribute
        /// </summary>
        TableReverseOrder,

        /// <summary>
        /// InsertionPoint attribute
        /// </summary>
        InsertionPoint,

        /// <summary>
        /// IncludeIfNotChecked attribute
        /// </summary>
        IncludeIfNotChecked,
        
        /// <summary>
        /// RadioGroup Attribute
        /// </summary>
        RadioGroup,

        /// <summary>
        /// InvertMasterControlBehaviour attribute
        /// </summary>
        InvertMasterControlBehaviour,

        /// <summary>
        /// CheckedColor attribute.
        /// </summary>
        CheckedColor,

        /// <summary>
        /// UncheckedColor attribute.
        /// </summary>
        UncheckedColor,

        /// <summary>
        /// IndeterminateColor attribute.
        /// </summary>
        IndeterminateColor,

        /// <summary>
        /// ScorecardValue attribute
        /// </summary>
        ScorecardValue,

        /// <summary>
        /// ScorecardSumControl attribute
        /// </summary>
        ScorecardSumControl,

        /// <summary>
        /// ScorecardSum attribute
        /// </summary>
        ScorecardSum,

        /// <summary>
        /// InsertCurrentDate attribute
        /// </summary>
        InsertCurrentDate,

        /// <summary>
        /// InsertCurrentTime attribute
        /// </summary>
        InsertCurrentTime,

        /// <summary>
        /// UncheckedDisplayText attribute
        /// </summary>
        UncheckedDisplayText,

        /// <summary>
        /// UncheckedReportText attribute
        /// </summary>
        UncheckedReportText,

        /// <summary>
        /// ZOrder attribute
        /// </summary>
        ZOrder,

        /// <summary>
        /// Align attribute
        /// </summary>
        CheckAlign,

        /// <summary>
        /// Align attribute
        /// </summary>
        TextAlign,

        /// <summary>
        /// Tooltip attribute
        /// </summary>
        Tooltip,

        /// <summary>
        /// DashboardTable attribute.
        /// </summary>
        DashboardTable,

        /// <summary>
        /// DashboardColumn attribute.
        /// </summary>
        DashboardColumn,

        /// <summary>
        /// GetLatestDashboardCell attribute.
        /// </summary>
        GetLatestDashboardCell,

        /// <summary>
        /// GetSelectedSummaryCell attribute.
        /// </summary>
        GetSelectedSummaryCell,

        /// <summary>
        /// Indeterminate text attribute.
        /// </summary>
        IndeterminateText,

        /// <summary>
        /// InsertItemsAsReportText attribute.
        /// </summary>
        InsertItemsAsReportText,

        /// <summary>
        /// Mask attribute.
        /// </summary>
        Mask,

        /// <summary>
        /// SelectedItems
        /// </summary>
        SelectedItems,

        /// <summary>
        /// SelectedItem
        /// </summary>
        SelectedItem,

        /// <summary>
        /// DefaultItem
        /// </summary>
        DefaultItem,

        /// <summary>
        /// DefaultSelectedItems
        /// </summary>
        DefaultSelectedItems,

        /// <summary>
        /// Source Control attribute.
        /// </summary>
        SourceControl,

        /// <summary>
        /// Source Control ListBox attribute name.
        /// </summary>
        SourceControl_ListBox,

        /// <summary>
        /// Source Control textbox attribute name.
        /// </summary>
        SourceControl_TextBox,

        /// <summary>
        /// WasOpenedPreviosly attribute.
        /// </summary>
        WasOpenedPreviously,

        /// <summary>
        /// InsertDashboardTableInReport attribute.
        /// </summary>
        InsertDashboardTableInReport,

        /// <summary>
        /// DashboardColumnName
        /// </summary>
        DashboardColumnName,

        /// <summary>
        /// DashboardTableName
        /// </summary>
        DashboardTableName,

        /// <summary>
        /// DashboardDetails
        /// </summary>
        DashboardDetails,

        /// <summary>
        /// IsDirty
        /// </summary>
        IsDirty,

        /// <summary>
        /// Row State
        /// </summary>
        RowState,

        /// <summary>
        /// Added
        /// </summary>
        Added,

        /// <summary>
        /// Active
        /// </summary>
        Active,

        /// <summary>
        /// Inactive
        /// </summary>
        Inactive,

        /// <summary>
        /// DashboardRow
        /// </summary>
        DashboardRow,

        /// <summary>
        /// Modified
        /// </summary>
        Modified,

        /// <summary>
        /// Unchanged
        /// </summary>
        Unchanged,

        /// <summary>
        /// MySelectedItems
        /// </summary>
        MySelectedItems,

        /// <summary>
        /// Ink
        /// </summary>
        Ink,

        /// <summary>
        /// ErrorProvider
        /// </summary>
        ErrorProvider,

        /// <summary>
        /// ConfirmationControl
        /// </summary>
        ConfirmationControl,

        /// <summary>
        /// OriginalRowState
        /// </summary>
        OriginalRowState,

        /// <summary>
        /// SourceField
        /// </summary>
        SourceField,

        /// <summary>
        /// IsReadOnly
        /// </summary>
        IsReadOnly,

        /// <summary>
        /// RichText
        /// </summary>
        RichText,

        /// <summary>
        /// Location
        /// </summary>
        Location,

        /// <summary>
        /// DashboardRowID
        /// </summary>
        DashboardRowID,

        /// <summary>
        /// LastAuthorToSave
        /// </summary>
        LastAuthorToSave,

        /// <summary>
        /// ReadOnlyMode
        /// </summary>
        ReadOnlyMode,

        /// <summary>
        /// Grammar
        /// </summary>
        Grammar,

        /// <summary>
        /// AutoMove
        /// </summary>
        AutomaticMove, 

        /// <summary>
        /// BorderColor
        /// </summary>
        BorderColor,

        /// <summary>
        /// Primary Column Value
        /// </summary>
        PrimaryColumnValue,

        /// <summary>
        /// Vertical Spacing
        /// </summary>
        VerticalSpacing,

        /// <summary>
        /// Horizontal Spacing
        /// </summary>
        HorizontalSpacing,

        /// <summary>
        /// OutputFormat
        /// </summary>
        OutputFormat,

        /// <summary>
        /// Trigger Launches
        /// </summary>
        TriggerLaunches,

        /// <summary>
        /// Trigger Parameter
        /// </summary>
        TriggerParameter,

        /// <summary>
        /// Maximum Displayed Rows
        /// </summary>
        MaximumDisplayedRows
    }
}
