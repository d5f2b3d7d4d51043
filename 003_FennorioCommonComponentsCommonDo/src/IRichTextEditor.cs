/*
 * Extends ITextEditor with checking for given marker strings, selecting a marker, and navigating
 * forward or backward.
 */
using System.Collections.Generic;

namespace Fennorio.CommonComponents.CommonDomain
{
    public interface IRichTextEditor : ITextEditor
    {
        bool ContainsMarker(List<string> supportedMarkers);
        void SelectMarker(bool first);
        bool NavigateInRichTextEditor(bool forward);
    }
}
