/*
 * Abstracts a text editor: reading and replacing its text, moving the caret and selection,
 * highlighting and colouring ranges, stepping between markers and checking protected positions.
 * InvokeRequired and Invoke let code on another thread pass a delegate to the editor's thread
 * first.
 */
using System.Collections.Generic;
using System.Drawing;
namespace Fennorio.CommonComponents.CommonDomain
{
    public interface ITextEditor
    {
        string NewLine { get; }
        bool AutomaticMove { get; }
        int SelectionStart { get; set; }
        string Text { get; set; }
        int SelectionLengthTableSafe { get; }
        bool ProcessCaretPositionPostAnswer { get; }

        void SetFontColor(int a_Pos, int a_Length, Color color);
        void Highlight(int a_Pos, int a_Length);
        int GetCaretPosition();
        void SetCaretPosition(int newPosIndex);
        void RemoveHighlights();
        /// <summary>
        /// The optional-parameter defaults declared here apply whenever a call goes through this
        /// interface, whatever defaults an implementation declares.
        /// </summary>
        void Replace(int beginPos, int endPos, string replacement, bool forcePreserveFontStyle = false);
        bool Select(int start, int length);
        void SelectAll();
        bool InsertText(string text, int position, bool repaint, bool preserveCaretPosition = true);
        void DeleteBlock();
        bool IsProtected(int pos);
        bool GoToNextMarker(List<string> supportedMarkers);
        bool GoToPreviousMarker(List<string> supportedMarkers);
        void Paste();
        void ScrollToCaret();
        bool Focus();
        bool InvokeRequired { get; }
        object Invoke(System.Delegate method);
    }
}
