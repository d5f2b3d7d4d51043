namespace Fennorio.CommonComponents.CommonDomain
{
    /// <summary>
    /// A set of all possible acceptable file type extensions.
    /// </summary>
    public enum FileExtensionEnum : int
    {
        /// <summary>
        /// The names are upper case without the dot, so compare against an extension that has its
        /// dot removed and has been upper-cased.
        /// </summary>
        BMP,
        DOC,
        DOCX,
        GIF,
        JPEG,
        JPG,
        PDF,
        PNG,
        RTF,
        TIF,
        TIFF,
        TXT
    }
}
