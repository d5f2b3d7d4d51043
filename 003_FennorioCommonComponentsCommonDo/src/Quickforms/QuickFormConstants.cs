namespace Fennorio.CommonComponents.CommonDomain.Quickforms
{ 
    /// <summary>
    /// Constants related to quick forms
    /// </summary>
    public static class QuickFormConstants
    {
        /// <summary>
        /// Comma constant.
        /// </summary>
        public const string Comma = "Comma";

        /// <summary>
        /// Numbered constant.
        /// </summary>
        public const string Numbered = "Numbered";

        /// <summary>
        /// Bullet constant.
        /// </summary>
        public const string Bullet = "Bullet";

        /// <summary>
        /// Line constant.
        /// </summary>
        public const string Line = "Line";

        /// <summary>
        /// Indented constant.
        /// </summary>
        public const string Indented = "Indented";

        /// <summary>
        /// Sentence constant.
        /// </summary>
        public const string Sentence = "Sentence";

        /// <summary>
        /// Space constant.
        /// </summary>
        public const string Space = "Space";

        /// <summary>
        /// Carriage return constant.
        /// </summary>
        public const string CarriageReturn = "CarriageReturn";

        /// <summary>
        /// Non breaking space constant.
        /// </summary>
        public const string NonBreakingSpace = "NonBreakingSpace";

        /// <summary>
        /// None constant.
        /// </summary>
        public const string None = "None";

        /// <summary>
        /// DashboardDetail constant.
        /// </summary>
        public const string DashboardDetail = "DashboardDetail";

        /// <summary>
        /// ArrayOfDashboardDetail constant.
        /// </summary>
        public const string ArrayOfDashboardDetail = "ArrayOfDashboardDetail";

        /// <summary>
        /// Column constant.
        /// </summary>
        public const string Column = "Column";

        /// <summary>
        /// Value constant.
        /// </summary>
        public const string Value = "Value";

        /// <summary>
        /// SectionTables constant.
        /// </summary>
        public const string SectionTables = "SectionTables";

        /// <summary>
        /// bVisible constant. 
        /// </summary>
        public const string bVisible = "bVisible";

        /// <summary>
        /// cColumnName constant.
        /// </summary>
        public const string cColumnName = "cColumnName";

        /// <summary>
        /// cDescription constant.
        /// </summary>
        public const string cDescription = "cDescription";

        /// <summary>
        /// SectionTables_SectionTableColumns constant.
        /// </summary>
        public const string SectionTables_SectionTableColumns = "SectionTables_SectionTableColumns";

        /// <summary>
        /// Yes
        /// </summary>
        public const string Yes = "Yes";

        /// <summary>
        /// No
        /// </summary>
        public const string No = "No";

        /// <summary>
        /// Oui
        /// </summary>
        public const string Oui = "Oui";

        /// <summary>
        /// Non
        /// </summary>
        public const string Non = "Non";

        /// <summary>
        /// Ja
        /// </summary>
        public const string Ja = "Ja";

        /// <summary>
        /// Nein
        /// </summary>
        public const string Nein = "Nein";

        /// <summary>
        /// Horizontal
        /// </summary>
        public const string Horizontal = "Horizontal";

        /// <summary>
        /// UserControl
        /// </summary>
        public const string usercontrol = "usercontrol";

        /// <summary>
        /// Columns
        /// </summary>
        public const string Columns = "Columns";

        /// <summary>
        /// Master form text
        /// </summary>
        public const string MasterForm = "Master Form";

        /// <summary>
        /// ControlsToIncludeInScore
        /// </summary>
        public const string ControlsToIncludeInScore = "ControlsToIncludeInScore";

        /// <summary>
        /// ScorecardSumControl
        /// </summary>
        public const string ScorecardSumControl = "ScorecardSumControl";

        /// <summary>
        /// OriginalText
        /// </summary>
        public const string OriginalText = "OriginalText";

        /// <summary>
        /// ControlsToHide
        /// </summary>
        public const string ControlsToHide = "ControlsToHide";

        /// <summary>
        /// PrimaryKey 
        /// </summary>
        public const string primaryKeyTag = "PrimaryKey";
    }
}
