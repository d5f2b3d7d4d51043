namespace Fennorio.CommonComponents.CommonDomain
{
    /// <summary>
    /// Contains various helper methods for operations involving Rich Text.
    /// </summary>
    public static class RichTextHelper
    {
        // Rich Text control tag (TeImageControl) to insert after it is converted to a bookmark.
        public static string TE_CONTROL_START_TAG = "sscharaux";  

        /// <summary>
        /// Produces an empty bookmark whose start and end both use the name passed as {0}.
        /// </summary>
        private static string RTF_BOOKMARK_STRING = @"{{\*\bkmkstart {0}}}{{\*\bkmkend {0}}}"; // for the "{}" we need to escape with "{}{}".
        private static string TE_CONTROL_END_TAG = "sspicalign0";               // Rich Text control tag (TeImageControl) to parse out.  Ends the replace parsing.

        /// <summary>
        /// Converts RTF TeImageControl tags to indexed bookmarks.  This method is used when the server exports and de-serializes data
        /// where the RTF string will be used by the server in an XX2RTF.  This handles the case where a standard text entry field
        /// has embedded tables, which are not supported directly in a standard RTF text string.  
        /// </summary>
        /// <param name="rtfString">
        /// The RTF string to convert
        /// </param>
        public static void ReplaceTEImageControlsWithBookmarks(ref string rtfString)
        {
            int indexOfImageCommand, startIndexOfImageRtf;
            string str1;

            // The search looks for the backslash control word. A match at index 0 fails the loop
            // test, so such a tag is never replaced.
            startIndexOfImageRtf = rtfString.IndexOf("\\" + TE_CONTROL_START_TAG);     // "sscharaux" where "\" is an escape
            int endIndexOfImageRtf = rtfString.IndexOf(TE_CONTROL_END_TAG);             // "sspicalign0"

            while (startIndexOfImageRtf > 0 && endIndexOfImageRtf > 0)
            {
                // The span runs from the start tag through one character past the end tag.
                str1 = rtfString.Substring(startIndexOfImageRtf, endIndexOfImageRtf + TE_CONTROL_END_TAG.Length - startIndexOfImageRtf + 1);
                
		// The four characters after the start tag must parse as an integer. For example,
		// \sscharaux0012 gives bookmark sscharaux12, because the leading zeros are lost.
		if (int.TryParse(str1.Substring(("\\" + TE_CONTROL_START_TAG).Length, 4), out indexOfImageCommand))
                {
                    // Replace swaps every occurrence of this exact span, not just the first one.
                    rtfString = rtfString.Replace(str1, string.Format(RTF_BOOKMARK_STRING, TE_CONTROL_START_TAG + indexOfImageCommand.ToString()));
                }

                // The search goes on after this tag, so one without a 4-digit index is left as is.
                startIndexOfImageRtf = rtfString.IndexOf("\\" + TE_CONTROL_START_TAG, startIndexOfImageRtf + 1);
                // The end tag is searched for after the new start, so tags are paired in order of
                // appearance.
                endIndexOfImageRtf = rtfString.IndexOf(TE_CONTROL_END_TAG, startIndexOfImageRtf + 1);
            }
        }

        /// <summary>
        /// Removes extraneous CR and LF characters from the RTF string.  If the database string does not along with the RTF string, then remove CR and LF chars from
        /// the RTF string because only one CR and LF will work when the XX2RTF is performed and because the RTF generator may tag the string
        /// on to the final "}" if the originating string does not terminate with a CR and LF.
        /// </summary>
        /// <param name="rtf">RTF text output from CRG994</param>
        public static void RemoveExtraNewLines(ref string rtf, string rtfText)
        {
            //checks if reporttext rtf string equals text from rtf reporttext.
            if ((!rtfText.EndsWith("\r")) && (!rtfText.EndsWith("\n")))
                for (int i = rtf.LastIndexOf('}'); (i > 0) && ((rtf[i - 1] == '\r') || (rtf[i - 1] == '\n')); i--)
                    rtf = rtf.Remove(i - 1, 1);
        }
    }
}
