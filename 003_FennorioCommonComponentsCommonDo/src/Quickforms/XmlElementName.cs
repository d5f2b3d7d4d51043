namespace Fennorio.CommonComponents.CommonDomain.Quickforms
{
    /// <summary>
    /// Names of the element tags used on saving a groupbox
    /// </summary>
    public enum XmlElementName
    {
        /// <summary>
        /// Invalid.
        /// </summary>
        Invalid,

        /// <summary>
        /// Items
        /// </summary>
        Items,

        /// <summary>
        /// Item
        /// </summary>
        Item,

        /// <summary>
        /// container
        /// </summary>
        Container,

        /// <summary>
        /// controls
        /// </summary>
        Controls,

        /// <summary>
        /// comboBox control
        /// </summary>
        CscComboBox,

        /// <summary>
        /// textbox control
        /// </summary>
        CscTextBox,

        /// <summary>
        /// groupbox control
        /// </summary>
        CscGroupBox,

        /// <summary>
        /// checkbox control
        /// </summary>
        CscCheckBox,

        /// <summary>
        /// optionset control
        /// </summary>
        CscOptionSet,

        /// <summary>
        /// label control
        /// </summary>
        CscLabel,

        /// <summary>
        /// picturebox control
        /// </summary>
        CscPictureBox,

        /// <summary>
        /// cscSmartButton control
        /// </summary>
        CscSmartButton,

        /// <summary>
        /// Quickform control
        /// </summary>
        Form,

        /// <summary>
        /// csSlider control
        /// </summary>
        CscSlider,

        /// <summary>
        /// csListBox control
        /// </summary>
        CscListBox,

        /// <summary>
        /// cscConfirmationControl
        /// </summary>
        CscConfirmationControl,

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
        /// cscMaskedTextBox
        /// </summary>
        CscMaskedTextBox,

        /// <summary>
        /// XML
        /// </summary>
        Xml,

        /// <summary>
        /// Master control
        /// </summary>
        MasterControl,

        /// <summary>
        /// Visible
        /// </summary>
        Visible,

        /// <summary>
        /// The start element for the quickform
        /// </summary>
        StartElement,

        /// <summary>
        /// the first attribute
        /// </summary>
        FirstAttribute,

        /// <summary>
        /// Notesh icon
        /// </summary>
        NotesIcon,

        /// <summary>
        /// cscSetPanel
        /// </summary>
        CscSetPanel,

        /// <summary>
        /// cscRichTextBox
        /// </summary>
        CscRichTextBoxTE,

        /// <summary>
        /// csc notification control
        /// </summary>
        CscNotificationControl,

        /// <summary>
        /// signature control element
        /// </summary>
        CscSignatureControl,

        /// <summary>
        /// csc table element
        /// </summary>
        CscTable,

        /// <summary>
        /// csc radiobutton list element
        /// </summary>
        CscRadioButtonList,

        /// <summary>
        /// CSC Progress Note element
        /// </summary>
        CscProgressNoteControl,

        /// <summary>
        /// csc trigger button
        /// </summary>
        CscTriggerButton
    }
}
